/*
 * Builds a lazy F# async workflow that imports one list item's directory user into the database
 * and reports the outcome as an optional import result. For a checked item, the add call runs
 * after switching with Tabbles_decl.bg. The two error codes it returns are then mapped to a result
 * after switching with Tabbles_decl.disp. An unchecked item yields None and makes no database
 * call. Nothing runs until the returned async is started.
 */
using System;
using Db;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;

public static partial class usersDialog
{
  public static FSharpAsync<FSharpOption<Misc.importUserResult>> importUserDialogCheckAddImport(bool usaEmail, ucCheckListItem it)
  {
    var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

    return builder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<Misc.importUserResult>>>.FromConverter(start =>
    {
      // Only checked items are imported; the else branch returns None, which lets callers tell
      // skipped items apart from real outcomes.
      if (Misc.nullableIsTrue(it.chk.IsChecked))
      {
        // The item's Tag must hold a Misc.activeDirUser, or this cast throws when the workflow
        // runs.
        var user = (Misc.activeDirUser)it.Tag;

        var send = builder.Delay(FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>>.FromConverter(unitVar =>
          sqlServerInterop.ccr_toDel<Tuple<int, int>>(FSharpFunc<tabblesEntities, FSharpAsync<Tuple<int, int>>>.FromConverter(dd =>
            builder.Delay(FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>>.FromConverter(delayed =>
            {
              var q = Misc.getUid();
              FSharpAsync<Unit> backg = Tabbles_decl.bg();

              return builder.Bind(backg, FSharpFunc<Unit, FSharpAsync<Tuple<int, int>>>.FromConverter(afterBackground =>
              {
                // With usaEmail, the login comes from Tabbles_decl.ifNone applied to the account
                // name and e-mail address; otherwise it is the account name alone.
                var userNameUcase = usaEmail ?
                                        Tabbles_decl.ifNone(user.accountName, user.emailAddress)
                                        :
                                        user.accountName;

                var isSupervisor = !Tabbles_decl.gProdForm.IsPfTabbles;

                int? authResult = null;
                int? idNewUserResult = null;
                int? errorAddUserResult = null;
                int? errorNotSupervisorResult = null;
                // Results come back through the ref arguments. The password is derived from the
                // chosen login, and q supplies the current user's credentials.
                dd.addUserSupervised(
                  userNameUcase,
                  MiscBeforeDb.scramblaPasswordAd(userNameUcase),
                  q.udUserName,
                  q.udPassword,
                  isSupervisor,
                  false,
                  ref authResult,
                  ref idNewUserResult,
                  ref errorAddUserResult,
                  ref errorNotSupervisorResult);
                // Authorization is checked first; the .Value reads below throw if the call left
                // either code null.
                Misc.failIfNoAuth(authResult);
                var errorAddUser = errorAddUserResult.Value;
                var errorNotSupervisor = errorNotSupervisorResult.Value;

                return builder.Return(new Tuple<int, int>(errorAddUser, errorNotSupervisor));
              }));
            }))))));

        var f = FSharpFunc<Tuple<int, int>, FSharpAsync<FSharpOption<Misc.importUserResult>>>.FromConverter(addResult =>
        {
          var errorAddUser = addResult.Item1;
          var errorNotSupervisor = addResult.Item2;

          return builder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<FSharpOption<Misc.importUserResult>>>.FromConverter(afterDispatch =>
          {
            Misc.importUserResult z;
            FSharpOption<Misc.importUserResult> z2;

            // Success needs both codes zero. For example, errorAddUser 0 with errorNotSupervisor
            // 1, or errorAddUser 3, falls through to the not-supervisor result.
            if (errorAddUser == 0 && errorNotSupervisor == 0)
            {
              // Every outcome is reported under the account name, even when the e-mail address was used as the
              // login.
              z = Misc.importUserResult.NewIurOk(user.accountName);
              z2 = FSharpOption<Misc.importUserResult>.Some(z);

              return builder.Return(z2);
            }
            else if (errorAddUser == 1)
            {
              z = Misc.importUserResult.NewIurUserNameAlreadyExists(user.accountName);
              z2 = FSharpOption<Misc.importUserResult>.Some(z);

              return builder.Return(z2);
            }
            else if (errorAddUser == 2)
            {
              z = Misc.importUserResult.NewIurEmailAlreadyExists(user.accountName);
              z2 = FSharpOption<Misc.importUserResult>.Some(z);

              return builder.Return(z2);
            }
            else
            {
              z = Misc.importUserResult.IurYouAreNotSupervisorOfYourOrganization;
              z2 = FSharpOption<Misc.importUserResult>.Some(z);

              return builder.Return(z2);
            }
          }));
        });

        // The add call finishes before f maps its code pair.
        return builder.Bind(send, f);
      }
      else
      {
        // A null FSharpOption is F#'s None.
        FSharpOption<Misc.importUserResult> z = null;

        return builder.Return(z);
      }
    }));
  }
}
