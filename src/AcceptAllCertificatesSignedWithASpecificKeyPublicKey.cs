/*
 * Accepts a server certificate for Unity web requests only when its raw bytes parse as an X.509
 * certificate and a chain can be built for it.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Networking;


internal class AcceptAllCertificatesSignedWithASpecificKeyPublicKey : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData) {
        // Null or empty data is rejected before parsing is attempted.
        if (certificateData == null || certificateData.Length == 0)
            return false;
        try
        {
            var certificate = new X509Certificate2(certificateData);
            var chain = new X509Chain();
            return chain.Build(certificate);
        }
        catch (CryptographicException)
        {
            // Bytes that cannot be parsed as a certificate count as a rejection rather than an
            // error.
            return false;
        }
    }//end ValidateCertificate
}//end AcceptAllCertificatesSignedWithASpecificKeyPublicKey
