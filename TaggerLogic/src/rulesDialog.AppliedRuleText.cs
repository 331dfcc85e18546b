using System;
using System.IO;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class rulesDialog
{
    /// <summary>
    /// The file name shown for a tagged file: the last part of its path, or the whole path when
    /// it has no last part (a drive root such as C:\).
    /// </summary>
    internal static string shownNameOfAppliedFile(fileInDbFormat fi)
    {
        string trimmed = fi.fiPath.TrimEnd('\\', '/');
        string name = Path.GetFileName(trimmed);
        return string.IsNullOrEmpty(name) ? fi.fiPath : name;
    }

    /// <summary>
    /// The text of one entry of the applied-rules window, the same sentence the one-click tagging
    /// popup shows: "(F) has been tagged automatically with (T)." with the file name for (F) and
    /// the quoted names of the added tags, joined by ", ", for (T).
    /// </summary>
    internal static string textOfAppliedRule(appliedRuleGrouped ar)
    {
        string tags = ListUtils.aggregateStringList(", ", ListModule.Map<logicalTagWithColor, string>(
            FSharpFunc<logicalTagWithColor, string>.FromConverter(t => "\"" + t.ltcLt.pgName + "\""), ar.argAddedSytador));
        return sd(TaggerLibCSharp.Resource1.fileTaggedAuto_3).Replace("(F)", shownNameOfAppliedFile(ar.argFi)).Replace("(T)", tags);
    }

    /// <summary>
    /// Fills the label of an applied-rules entry with the text of the applied rule. It runs on the
    /// thread that starts it, which is the UI thread that builds the entry; the full path stays
    /// in the tooltip.
    /// </summary>
    public static FSharpAsync<Unit> fillTextBlockWithAppliedRule(TextBlock tb, appliedRuleGrouped ar)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
        {
            tb.Text = textOfAppliedRule(ar);
            tb.ToolTip = ar.argFi.fiPath;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
    }
}
