/*
 * Copies the current text of a TextMeshPro UI label through UniClipboard.
 */
using UnityEngine;
using TMPro;

public class CopyToClipboardHelper : MonoBehaviour 
{
    public TextMeshProUGUI TextToCopyFrom;
    
    public void CopyToClipboardFromTextComponent()
    {
        UniClipboard.SetText(TextToCopyFrom.text);
    }
}
