using System;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// The window that lists the user's auto-tagging rules.
/// </summary>
public static partial class rulesDialog
{
    /// <summary>
    /// How a rule is shown in the list: its name, or else the tags it applies.
    /// </summary>
    internal static string textOfRule(logicalRule ru)
    {
        if (ru.ruName != null)
        {
            return ru.ruName.Value;
        }
        return ListUtils.aggregateStringList(", ", ListModule.Map<logicalTagWithColor, string>(FSharpFunc<logicalTagWithColor, string>.FromConverter(t => t.ltcLt.pgName), ru.ruTags));
    }

    /// <summary>
    /// Fills the rules window with the rules of the user that match its search box; a double click
    /// on a rule opens it in the rule editor.
    /// </summary>
    public static FSharpAsync<Unit> fillListboxWithRules(FSharpFunc<logicalRule, FSharpFunc<userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
        {
            FSharpAsync<FSharpList<logicalRule>> rules = Caching.QueryCache.UserRulesGetter.Invoke(uid);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(rules, FSharpFunc<FSharpList<logicalRule>, FSharpAsync<Unit>>.FromConverter(rs =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    wnd_rules w = Globals.gWndRules;
                    string filter = w.txtSearch.Text.Trim();
                    w.lbRules.Items.Clear();
                    foreach (logicalRule ru in rs)
                    {
                        string text = textOfRule(ru);
                        if (filter != "" && text.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0)
                        {
                            continue;
                        }
                        ucRuleListItem item = new ucRuleListItem();
                        item.Rule = FSharpOption<logicalRule>.Some(ru);
                        item.lbl.Text = text;
                        logicalRule rule = ru;
                        item.MouseDoubleClick += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(uiEditRuleWithDialog.Invoke(rule).Invoke(uid)), null);
                        w.lbRules.Items.Add(item);
                    }
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }))));
        }));
    }
}
