/*
 * Converts the file and thumbnail paths of each media record returned by RetrieveAll into
 * root-operator form, using the rooted prefix typed into the text box. Each old-to-new pair is
 * appended to the page's literal output, and each record is then saved.
 */
using System;
using System.Collections.Generic;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Admin_ChangeMediaFilePaths : BasePage
{
    protected override bool IsCurrentRequestAuthorized()
    {
        return SecurityHelper.IsCurrentUserAnAdmin();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnChange_Click(object sender, EventArgs e)
    {
        IList<Media> all=MediaManager.Instance.RetrieveAll();

        string newPath;
        foreach (Media oldMedia in all)
        {
            newPath = PathHelper.ConvertPhysicalPathToRootOperatorPath(oldMedia.FilePath, txtRootedPathToReplace.Text);
            // The log line reads FilePath before the next line overwrites it, so it shows the old
            // value.
            Literal1.Text += string.Format("<nobr>Media:'{0}'->'{1}'</nobr>", oldMedia.FilePath,newPath);
            oldMedia.FilePath = newPath;
            newPath = PathHelper.ConvertPhysicalPathToRootOperatorPath(oldMedia.ThumbnailFilePath, txtRootedPathToReplace.Text);
            Literal1.Text += string.Format("<nobr>Thumb:'{0}'->'{1}'</nobr>", oldMedia.ThumbnailFilePath, newPath);
            oldMedia.ThumbnailFilePath = newPath;

            // Each record is saved on its own inside the loop.
            MediaManager.Instance.Save(oldMedia);
        }

    }
}
