using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class MiscAfterDb2
{
    /// <summary>
    /// A message that the Outlook add-in sent through the pipe, handled for the logged-in user.
    /// The quick-open, combo-search and quick-tag functions are what the message may ask for.
    /// The add-in's side is not in this source, so the message's form is chosen here: the root
    /// element names what is asked, a mail stands as its command line and subject.
    ///   &lt;quick_open/&gt;: the quick-open dialog; the tabbles chosen in it open as after any quick-open.
    ///   &lt;locate_email cmd_line="" subject=""/&gt;: the mail's tabbles open together, the mail highlighted.
    ///   &lt;quick_tag untag="false" handle="0"&gt;&lt;email cmd_line="" subject=""/&gt;...&lt;/quick_tag&gt;:
    ///     the quick-tag (or untag) dialog for the mails; handle is the mail client's window.
    ///   &lt;tag_email .../&gt;, &lt;entry_id_changed .../&gt;: see UserDataElementHandler.
    /// </summary>
    public static FSharpAsync<Unit> handleMessageFromOutlookRealTime<a, b, c, d, e>(
        FSharpFunc<FSharpOption<a>, FSharpFunc<FSharpOption<b>, FSharpFunc<FSharpOption<c>, FSharpFunc<FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<d, FSharpFunc<e, FSharpFunc<userData, FSharpAsync<Unit>>>>>, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles,
        FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<FSharpList<System.Tuple<logicalTabbleWithInitData, TabOrigin>>, FSharpFunc<userData, FSharpAsync<Unit>>>> createComboSearchDesktop,
        FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<Misc.whoCalledQuickCategorize, FSharpFunc<bool, FSharpFunc<userData, FSharpAsync<Unit>>>>> uiQuickTagOrUntagCts,
        XDocument xdoc)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return async.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            userData uid = Misc.getUid();
            XElement x = xdoc.Root;
            switch (x.Name.LocalName)
            {
                case "quick_open":
                    // The caller makes d the quick-open window and e its optional file panel, the
                    // shapes of the file panels' quick-open continuation.
                    var afterQuickOpen = (FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<d, FSharpFunc<e, FSharpFunc<userData, FSharpAsync<Unit>>>>>)(object)mainRec.QuickOpenContinuation.Instance;
                    return FSharpFunc<FSharpOption<a>, FSharpOption<b>>.InvokeFast(uiQuickOpenTabbles, null, null, null, afterQuickOpen, Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu).Invoke(uid);
                case "locate_email":
                    ctInDbFormat ct = emailOfElement(x, uid);
                    return async.Bind(dbFunctionsWithTransactions.getTabblesOfCtIncludingFextensionWithData2("handleMessageFromOutlookRealTime", ct, uid), FSharpFunc<ctInfo, FSharpAsync<Unit>>.FromConverter(cti =>
                        FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpList<Tuple<logicalTabbleWithInitData, TabOrigin>>>.InvokeFast(createComboSearchDesktop, FSharpOption<Misc.ctToHighlight>.Some(new Misc.ctToHighlight(ct, true)),
                            ListModule.OfSeq(cti.ctiTags.Select(t => Tuple.Create(new logicalTabbleWithInitData(t.ltiaLt, t.ltiaDat), TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none)))), uid)));
                case "quick_tag":
                    FSharpList<ctInDbFormat> cts = ListModule.OfSeq(x.Elements("email").Select(el => emailOfElement(el, uid)));
                    return FSharpFunc<FSharpList<ctInDbFormat>, Misc.whoCalledQuickCategorize>.InvokeFast(uiQuickTagOrUntagCts, cts, Misc.whoCalledQuickCategorize.NewWcq_explorer_window((int?)x.Attribute("handle") ?? 0), (bool?)x.Attribute("untag") ?? false, uid);
                default:
                    return new UserDataElementHandler(uid).Invoke(x);
            }
        }));
    }

    /// <summary>A mail as the add-in names it, owned by the user.</summary>
    internal static ctInDbFormat emailOfElement(XElement x, userData uid)
    {
        return ctInDbFormat.NewCtGen(new logicalGeneric((string)x.Attribute("cmd_line"), uid.udUid, (string)x.Attribute("subject") ?? ""));
    }
}
