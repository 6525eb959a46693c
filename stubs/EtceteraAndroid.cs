// Stand-in for Prime31's Etcetera Android plugin (outside service; a plain stand-in that only logs, see README).
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
        {
            Debug.Log($"EtceteraAndroid: e-mail composer to='{toAddress}' subject='{subject}' {(isHTML ? "html" : "text")} body='{text}' attachment='{attachmentFilePath}'");
        }
    }
}
