/*
 * Builds F# async workflows from C# for creating a tabble, either as a folder shortcut or as a
 * file extension, and for reactivating items on a selector. Each creation path builds a
 * logiTabble, runs the shared creation step uiCreateNewTabbleWithDialogPart3_4, and binds its
 * outcome to a handler. The handler reports a resCreateTabble to the caller's continuation. The
 * bind and zero helpers wrap the default F# async builder so this composition can be written in
 * C#.
 */
using static dbFunctionsWithTransactions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using TaggerLogic;
using static Tabbles_decl;
using TaggerLibCSharp;
using static mainSplit1;
using static mainSplit2;
using Microsoft.VisualBasic;

public static partial class mainRec
{
    /// <summary>
    /// Wraps the folder shortcut as a logical tabble set and creates it under the given parent. The
    /// outcome goes to a CreateFolderShortcutHandler built from the same lf and cont.
    /// </summary>
    public static FSharpAsync<Unit> uiCreateNewTabbleOfType(logicalFolderShortcut lf, int colorDesired, userData uid, parent parent, FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont)
    {
        var lt = logiTabble.NewLts(logicalTabbleSet.NewLtsFolder(lf));
        return bind(uiCreateNewTabbleWithDialogPart3_4(null, lt, colorDesired, uid, parent), new CreateFolderShortcutHandler(lf, cont));
    }

    /// <summary>
    /// The async bind of F#: binder gets the result of computation once it completes.
    /// </summary>
    static FSharpAsync<U> bind<T, U>(FSharpAsync<T> computation, FSharpFunc<T, FSharpAsync<U>> binder)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, binder);
    }

    /// <summary>
    /// This overload turns a C# Func into an FSharpFunc, so an anonymous delegate can serve as the
    /// binder, as in the extension path.
    /// </summary>
    static FSharpAsync<U> bind<T, U>(FSharpAsync<T> computation, Func<T, FSharpAsync<U>> binder)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, FSharpFunc<T, FSharpAsync<U>>.FromConverter(new Converter<T, FSharpAsync<U>>(binder)));
    }

    /// <summary>
    /// An async that completes with unit and does nothing else. Branches that return it end the
    /// workflow without calling the continuation.
    /// </summary>
    static FSharpAsync<Unit> zero()
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public static FSharpAsync<Unit> uiCreateNewTabbleWithDialogPart2_5(string est_desiderata, int colorDesired, userData uid, FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont) // est_desiderata is the desired extension.
    {
        // The extension tabble is keyed by the desired extension together with the user's udUid.
        logiTabble lt = logiTabble.NewLtw(logicalTabbleWhere.NewLtwExtensionIs(logicalFileType.NewLftFile(new logicalExt(est_desiderata, uid.udUid))));

        return bind(uiCreateNewTabbleWithDialogPart3_4(null, lt, colorDesired, uid, parent.ParWorkspace), delegate (createTabbleRes res)  // null: no need to bind
        {
            switch (res.Tag)
            {
                // we don't have to do anything in case of success.
                case createTabbleRes.Tags.CtrOk:
                // Any tag not listed below shares the success branch, so it also reports
                // RctCreatedExtTabble.
                default:
                    return cont.Invoke(resCreateTabble.RctCreatedExtTabble);
                case createTabbleRes.Tags.CtrUtenteTargetNonTrovatoInOrganiz:
                case createTabbleRes.Tags.CtrVoleviCrearePerAltriMaNonSeiSuperv:
                    // Unlike the error branches further down, these cases return zero and never
                    // call cont.
                    fail2<Unit>("dcdfvkfjkfjkfj should not happen because you are creating the tabble for yourself");
                    return zero();
                case createTabbleRes.Tags.CtrNonHaiPermessiDiCreareTabble:
                    string permissionMsg = sd(Resource1.youDoNotHavePermissionToCreateTags);
                    TaggerLibCSharp.MessageBox.Show(permissionMsg, sd(Resource1.error), null, MessageBoxButton.OK, false);
                    return cont.Invoke(resCreateTabble.RctAborted);
                case createTabbleRes.Tags.CtrEsisteGiaTag:
                    fail2<Unit>("gt9jkvnfn creating ext, not tag");
                    return zero();
                case createTabbleRes.Tags.CtrEsisteGiaFshortcut:
                    fail2<Unit>(" ddfd dffdcreating ext, not foldersh.");
                    return zero();
                case createTabbleRes.Tags.CtrEsisteGiaExt:
                    // The "[1]" placeholder in the resource text is replaced by the desired
                    // extension, so "pdf" yields a message naming pdf.
                    string msg = sd(Resource1.cannotCreateExtension2).Replace("[1]", est_desiderata);
                    MessageBoxResult res2 = TaggerLibCSharp.MessageBox.Show(msg, sd(Resource1.error), null, MessageBoxButton.OK, false);
                    return cont.Invoke(resCreateTabble.RctAborted);
            }
        });
    }

    public static FSharpAsync<Unit> wnd_riattiva_gli_item_che_lo_richiedono(TaggerLibCSharp.uc_quick_tabble_selector ts)
    {
        // Delay defers the reactivation call until the async is started, and it runs again each
        // time the async is started.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
        {
            mainSplit2.wnd_riattiva_gli_item_che_lo_richiedono(ts);
            return zero();
        }));
    }
}
