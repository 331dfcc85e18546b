/*
 * Shows a modal dialog with one row per disk id from the imported files, where the user can type a
 * prefix for each, and returns the typed prefixes keyed by disk id. Each row can preview service
 * information for its disk and list that disk's files. The progress window stays hidden while the
 * dialog is open. If the user leaves without pressing Ok, null is returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Data.Linq;



using TaggerLibCSharp;




using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


public static partial class dbImportExport
{
    public static async Task<FSharpOption<Dictionary<string, string>>> resolveDiskIds(
            FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId,
            FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated)
    {
        var pathOfDiskId = new Dictionary<string, string>();
        var userPressedOk = false;

        var wnd = new wndResolveDiskIdsFromTabbles3();
        foreach (var pair in filesOfDiskId)
        {
            var diskId = pair.Key;
            var ucDiskIdTranslationItem = new ucDiskIdTranslationItem();
            ucDiskIdTranslationItem.btnPreview.IsEnabled = false;
            // The disk id must have at least three '§'-separated parts, and the third must parse
            // as a long. For example, "a§SN1§1024" gives serial "SN1" and size 1024.
            var split = diskId.Split('§');
            var serialNumber = split[1];
            long mediaFileSize = long.Parse(split[2]);

            ucDiskIdTranslationItem.lblDiskId.Text =
                  "Disk with size "
                + Utils.SizeSuffix(mediaFileSize, 1)
                + " , serial number " + serialNumber;
            ucDiskIdTranslationItem.DiskId = diskId;
            DockPanel.SetDock(ucDiskIdTranslationItem, Dock.Top);

            // Preview is enabled only while the prefix is non-blank.
            ucDiskIdTranslationItem.txtPrefix.TextChanged += (sender, e) =>
                ucDiskIdTranslationItem.btnPreview.IsEnabled = ucDiskIdTranslationItem.txtPrefix.Text.Trim() != "";
            ucDiskIdTranslationItem.btnHelp.Click += (sender, e) => 
                MessageBox.Show(
@"You can associate a prefix to this disks.
For example: TSK;TSH;CAMPIONAMENTO

This define which department this mediafile belong to.
This information is used to submit the link to th DMS software.
If you leave this field empty, then this file will be discarded from the DMS submision.",
                    "Help", MessageBoxButton.OK, MessageBoxImage.Information);
            ucDiskIdTranslationItem.btnPreview.Click += async (sender, ca) => {
                // At click time, filePathsGenerated must hold Some. The path used is the first
                // generated entry whose flag is true and whose path contains the serial number;
                // First throws if no entry matches.
                var translatedId = new translatedDiskId(DiskId: diskId, Path: filePathsGenerated.Value.Value.First(pair2 => pair2.Item2 && pair2.Item1.Contains(serialNumber)).Item1);
                var serviceResult = await Queries.maybeCheckDiskId(translatedId);
                // A returned value is shown in orange; otherwise a fixed message is shown in
                // yellow.
                if (serviceResult.isSome()) {
                    ucDiskIdTranslationItem.lblResult.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Orange);
                    ucDiskIdTranslationItem.lblResult.Text = serviceResult.Value;
                } else {
                    ucDiskIdTranslationItem.lblResult.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
                    ucDiskIdTranslationItem.lblResult.Text = "No div info found for this disk";
                }
            };

            // Clicking the label opens a modal list of this disk's files, owned by the resolve
            // dialog.
            ucDiskIdTranslationItem.lblTheseFiles.MouseDown += (sender, ca) => 
                new wndTabbles3DriveFiles(
                    diskId,
                    filesOfDiskId[diskId].Select(xmle => 
                        new {
                            nomeFile = CommonFileItemFileName.get(xmle.fix3PartialPath),
                            path = xmle.fix3PartialPath
                        }))
                { Owner = wnd }.ShowDialog();
            wnd.dpDiskIds.Children.Add(ucDiskIdTranslationItem);
        }
        
        
        // The progress window is re-shown by posizionaEMostra after ShowDialog returns.
        Misc.wndCatProgress.win.Hide();
        wnd.btnCancel.Click += (sender, e) => {
            wnd.Close();
        };
        wnd.btnOk.Click += (sender, e) => {
            // This flag is read only after ShowDialog returns, so Ok is the only way to get a
            // result.
            userPressedOk = true;
            wnd.Close();
        };
        wnd.ShowDialog();
        Misc.wndCatProgress.posizionaEMostra();

        // On Ok, each disk id with a prefix stands where the prefix says.
        if (userPressedOk)
        {
            // Blank prefixes are skipped, so the map may be empty even after Ok. Stored prefixes
            // are trimmed.
            foreach (var uc in wnd.dpDiskIds.Children.OfType<ucDiskIdTranslationItem>())
                if (uc.txtPrefix.Text.Trim() != "")
                    pathOfDiskId[uc.DiskId] = uc.txtPrefix.Text.Trim();
            return FSharpOption<Dictionary<string, string>>.Some(pathOfDiskId);
        }
        // In F#, a null FSharpOption is None.
        return null;
    }
}
