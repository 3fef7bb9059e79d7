/*
 * What a file browser button does when clicked.
 */
namespace DorleRen.FileBrowser
{
    public enum SfbButtonAction
    {
        Close
    }
}
