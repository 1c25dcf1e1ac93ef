// Stand-in for the engine's UnityEngine.Networking.CertificateHandler: the base class a game
// derives from to judge a server's certificate. Nothing here makes a network request.
namespace UnityEngine.Networking
{
    public abstract class CertificateHandler
    {
        protected abstract bool ValidateCertificate(byte[] certificateData);
    }
}
