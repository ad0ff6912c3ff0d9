// Stand-in for the Windows API Code Pack's CommonOpenFileDialog (not served by any registry): only the members the parts
// call; files are picked through the WinForms OpenFileDialog, a folder through the WinForms FolderBrowserDialog.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    /// <summary>A filter: its name and the extensions it lets through ("pdf", ".pdf" or "*.pdf", separated by ',' or ';').</summary>
    public class CommonFileDialogFilter
    {
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            Extensions = (extensionList ?? string.Empty).Split(',', ';').Select(e => e.Trim().TrimStart('*').TrimStart('.'))
                .Where(e => e.Length > 0).ToList();
        }

        public string DisplayName { get; set; }

        public List<string> Extensions { get; }

        internal string ToFilterString()
        {
            string patterns = Extensions.Count == 0 ? "*.*" : string.Join(";", Extensions.Select(e => "*." + e));
            return DisplayName + "|" + patterns;
        }
    }

    public class CommonOpenFileDialog
    {
        public bool Multiselect { get; set; }

        public bool IsFolderPicker { get; set; }

        public List<CommonFileDialogFilter> Filters { get; } = new List<CommonFileDialogFilter>();

        public IEnumerable<string> FileNames { get; private set; } = new string[0];

        public string FileName
        {
            get { return FileNames.FirstOrDefault(); }
        }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return CommonFileDialogResult.Cancel;
                    FileNames = new[] { dialog.SelectedPath };
                    return CommonFileDialogResult.Ok;
                }
            }

            using (var dialog = new OpenFileDialog())
            {
                dialog.Multiselect = Multiselect;
                dialog.Filter = string.Join("|", Filters.Select(f => f.ToFilterString()));
                if (dialog.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileNames = dialog.FileNames;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
