/*
 * Imports tags and file-extension entries read from a Tabbles 3 export into the database, one item
 * at a time, as F# async workflows. Each item first awaits the import preflight step and then runs
 * its database call inside a background continuation. Old color indices are remapped to new ones
 * through colIndexOfOldIndex. Tag import also moves a progress bar from 0.1 toward 0.2 after
 * awaiting disp.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Windows.Controls;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using RuntimeModule;
using Xceed.Wpf.Toolkit;
using static RuntimeModule.Module1;

public static partial class MiscAfterDb {
    public static FSharpAsync<Unit> importa_tags_(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<int, int> colIndexOfOldIndex, FSharpList<Db.FromTabbles3.tagWithItsTaggables> lTags) {
        FSharpRef<int> iTag = new FSharpRef<int>(0);
        // Held as a double so that the progress step is computed in floating point.
        double countTagsF = lTags.Length;
        return async_for_each(lTags, FuncConvert.FromFunc(new Func<Db.FromTabbles3.tagWithItsTaggables, FSharpAsync<Unit>>(tag => bind<Unit, Unit>(ImportPreflightStep.ImportPreflightInstance.Invoke(null), FuncConvert.FromFunc(new Func<Unit, FSharpAsync<Unit>>(_ => {
            FSharpAsync<Unit> match_res;
            // Computer, favorites and workspace tags are not created, but they still advance the
            // progress counter below.
            if ((tag.isComputerForUser != null) || ((tag.isFavoritesForUser != null) || (tag.isWorkspaceForUser != null)))
                match_res = zero();
            else {
                int idColorNew = Misc.itemDic<int, int>(colIndexOfOldIndex, tag.tagIdColorOld);
                match_res = bind<FSharpOption<string>, Unit>(sqlServerInterop.ccr_toDel<FSharpOption<string>>(FuncConvert.FromFunc(new Func<tabblesEntities, FSharpAsync<FSharpOption<string>>>(dd => delay<FSharpOption<string>>(() => bind<Unit, FSharpOption<string>>(Tabbles_decl.bg(), FuncConvert.FromFunc(new Func<Unit, FSharpAsync<FSharpOption<string>>>(unit => {
                    // A None result means success; Some carries a message.
                    return dd.createOrUpdateTag(uid.udUserName, uid.udPassword, tag.tagName, tag.tagNote, tag.tagAssociations, ((int?)idColorNew), ((int?)tag.tagId), null, null);
                }))))))), FuncConvert.FromFunc(new Func<FSharpOption<string>, FSharpAsync<Unit>>(res => {
                    if (res == null)
                        return zero();
                    // The message is raised as UserExistsInOtherOrg, so this tag's workflow fails
                    // and the progress step below is not reached for it.
                    throw new UserExistsInOtherOrg(res.Value);
                })));
            }
            return bind<Unit, Unit>(match_res, FuncConvert.FromFunc(new Func<Unit, FSharpAsync<Unit>>(unit => delay<Unit>(() => {
                // The counter is shared by all iterations, and the bar is written only after
                // awaiting disp.
                iTag.contents = iTag.contents + 1;
                return bind<Unit, Unit>(Tabbles_decl.disp(), FuncConvert.FromFunc(new Func<Unit, FSharpAsync<Unit>>(unitDisp => {
                    if (countTagsF > 0.0)
                        progressBar.Value = 0.1 + ((0.2 - 0.1) / countTagsF) * (iTag.contents);
                    return zero();
                })));
            }))));
        }))))));
    }
    public static FSharpAsync<Unit> importa_extensions(Tabbles_decl.userData uid, Dictionary<int, int> colIndexOfOldIndex, FSharpList<Db.FromTabbles3.fextension2> lext) {
        return async_for_each(lext, FuncConvert.FromFunc(new Func<FromTabbles3.fextension2, FSharpAsync<Unit>>(ext => bind<Unit, Unit>(ImportPreflightStep.ImportPreflightInstance.Invoke(null), FuncConvert.FromFunc(new Func<Unit, FSharpAsync<Unit>>(_ => {
            int idColorNew = Misc.itemDic<int, int>(colIndexOfOldIndex, ext.idColor);
            return sqlServerInterop.ccr_toDel<Unit>(FuncConvert.FromFunc(new Func<tabblesEntities, FSharpAsync<Unit>>(dd => delay<Unit>(() => bind<Unit, Unit>(Tabbles_decl.bg(), FuncConvert.FromFunc(new Func<Unit, FSharpAsync<Unit>>(unit => {
                // These out values are passed by ref to createTabble, which fills them. Only
                // noPermission and errorCode are read afterwards.
                byte? r = null;
                byte? g = null;
                byte? b = null;
                int? noPermission = null;
                string errMess = null;
                int? errorCode = null;
                ISingleResult<createTabbleResult> res = dd.createTabble(uid.udUserName, uid.udPassword, ext.ownerEmail, null, null, null, null, ext.ext, null, new int?(idColorNew), new int?(0), ref r, ref g, ref b, ref errorCode, ref errMess, ref noPermission);
                // The permission check runs before the error code is examined.
                Misc.failIfNoAuth(noPermission);
                // An error code is only logged. This extension is then skipped, and the loop goes
                // on to the next one.
                if (errorCode != null) {
                    myLog.logPrint("errore in create tabble importazione", null, false);
                    return zero();
                }
                return zero();
            })))))));
        }))))));
    }
}
