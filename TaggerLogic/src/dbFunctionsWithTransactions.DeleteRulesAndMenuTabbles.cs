/*
 * Deletes rules for touples and reads favourites, collections and menu categories from SQL Server
 * stored procedures, all as F# async computations. DeleteRuleWorkflow runs the rule deletion for
 * one touple and returns the rule count and three lists, each updated by the outcome status, so a
 * caller can chain it over many touples by passing each result into the next call. The three
 * readers share one pattern. Each takes the current user, sends user name, password, machine name
 * and an output @noAuth parameter to a named procedure, checks @noAuth through failIfNoAuth, then
 * converts the returned data tables. Each body is wrapped in Delay, so nothing touches the
 * database until the async is started.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using static Misc;
using static sqlServerInterop;
using static ListUtils;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System;
using System.Data.SqlClient;


public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Delete the rules that are associated to a touple and put the touple in the list that matches the outcome of the delete.
    /// </summary>
    /// <param name="uid">The user requiring the operation</param>
    /// <param name="akToDel">The touple</param>
    /// <param name="rulesDeleted">The number of rules deleted so far</param>
    /// <param name="notEliminatiPerPermessiInsuff">The touples not deleted for insufficient permissions</param>
    /// <param name="notEliminatiCannotDeleteInGeneral">The touples that cannot be deleted</param>
    /// <param name="eliminati">The touples deleted</param>
    /// <returns>The updated count of deleted rules and the three updated lists</returns>
    internal static FSharpAsync<Tuple<int, FSharpList<phTabble>, FSharpList<phTabble>, FSharpList<phTabble>>> DeleteRuleWorkflow(
        userData uid,
        phTabble akToDel,
        int rulesDeleted,
        FSharpList<phTabble> notEliminatiPerPermessiInsuff,
        FSharpList<phTabble> notEliminatiCannotDeleteInGeneral,
        FSharpList<phTabble> eliminati) =>
        DefaultAsyncBuilder.Delay(FuncConvert.ToFSharpFunc((Unit unitVar) =>
            DefaultAsyncBuilder.Bind
            ( DefaultAsyncBuilder.Delay(FuncConvert.ToFSharpFunc((Unit innerUnit) =>
                  deleteRulesForTabble_multipleCtRemoval_and_delete_categories_with_0_rules(uid, akToDel))),
              FuncConvert.ToFSharpFunc((Tuple<int, int?> scrutinee) =>
              {
                  // not deleted for insufficient permissions
                  if (nullEq(scrutinee.Item2, 1))
                      return
                          DefaultAsyncBuilder.Return
                          ( Tuple.Create
                            ( rulesDeleted,
                              FSharpList<phTabble>.Cons(akToDel, notEliminatiPerPermessiInsuff),
                              notEliminatiCannotDeleteInGeneral,
                              eliminati));
                  // not deleted because of comments and similar tables
                  if (nullEq(scrutinee.Item2, 2))
                      return
                          DefaultAsyncBuilder.Return
                          ( Tuple.Create
                            ( rulesDeleted,
                              notEliminatiPerPermessiInsuff,
                              FSharpList<phTabble>.Cons(akToDel, notEliminatiCannotDeleteInGeneral),
                              eliminati));
                  // For status 3 the touple is added to no list and the count is returned
                  // unchanged, so the caller's state passes through as it came in.
                  if (nullEq(scrutinee.Item2, 3))
                      return
                          DefaultAsyncBuilder.Return
                          ( Tuple.Create
                            ( rulesDeleted, notEliminatiPerPermessiInsuff, notEliminatiCannotDeleteInGeneral, eliminati));
                  // Only this last branch, reached when none of the three status checks match,
                  // adds the number of rules reported by the deletion. For example, rulesDeleted 5
                  // and Item1 3 give 8; in the branches above, Item1 is ignored.
                  var rulesDeletedTot = rulesDeleted + scrutinee.Item1;
                  // Cons puts the touple at the head, so after chaining over many touples each
                  // list holds them in reverse order of processing.
                  return
                      DefaultAsyncBuilder.Return
                      ( Tuple.Create
                        ( rulesDeletedTot,
                          notEliminatiPerPermessiInsuff,
                          notEliminatiCannotDeleteInGeneral,
                          FSharpList<phTabble>.Cons(akToDel, eliminati)));
              }))));
    
    /// <summary> Return the list of touples in the favourites of the current user, read with the stored procedure "getTabblesInFav".</summary>
    /// <returns>A list of touples</returns>
    public static FSharpAsync<FSharpList<phTabble>>
        getTabblesInFav() =>
            DefaultAsyncBuilder.Delay(FuncConvert.ToFSharpFunc((Unit unitVar) => {
                // This runs inside Delay, so the user is read each time the async starts, not when
                // the computation is built.
                var uid = getUid();
                // The list order is user name, password, machine name, then @noAuth as an output
                // parameter seeded with 0 so the procedure can report the authorisation result.
                FSharpList<param> parList =
                    FSharpList<param>.Cons
                    ( param.NewParScalar
                      ( new paramScalar ( "@uname", uid.udUserName ) ),
                      FSharpList<param>.Cons
                      ( param.NewParScalar 
                        ( new paramScalar("@pwd", uid.udPassword) ),
                        FSharpList<param>.Cons
                        ( param.NewParScalar
                          ( new paramScalar("@machineName", 
                                            System.Environment.MachineName
                                           )
                            ),
                          FSharpList<param>.Cons
                          ( param.NewParScalarOut
                            ( new paramScalar ( "@noAuth", 0 ) ),
                              FSharpList<param>.Empty
                          )
                        )
                      )
                    );

                // The two nulls and the empty string are passed as they stand; only the procedure
                // name and parameter list differ between the three readers.
                var comp = execStoredProcWithRetryDebugInfo(null, null, "", "getTabblesInFav", parList);
                // Bind runs the conversion only after the procedure result arrives, so any failure
                // from the call or the auth check surfaces when the returned async is awaited.
                return DefaultAsyncBuilder.Bind
                        (comp,
                         FuncConvert.ToFSharpFunc((storedProcResult x) => 
                           {
                               // Selects the output parameter whose name equals "@noAuth" exactly
                               // and casts its Value to int, so a non-int value throws
                               // InvalidCastException here.
                               int noAuth_value =
                               (int) pickUnico(FuncConvert.ToFSharpFunc((SqlParameter pa) => string.Equals(pa.ParameterName, "@noAuth")), x.outParams).Value;

                             // Called before the tables are read, so the conversion below runs
                             // only after this check returns.
                             failIfNoAuth(noAuth_value);
                             // The favourites come only from the returned data tables. The output
                             // parameters in x are used just for the @noAuth check.
                             return sqlServerInterop.phTabbleOfDataTables(x.tables); 
                           })
                        );}));

    /// <summary> Return the touples contained in the collections, read with the stored procedure "getTabblesInComp".</summary>
    /// <returns>A list of touples</returns>            
    public static FSharpAsync<FSharpList<phTabble>> getTabblesInCompAsync() =>
        DefaultAsyncBuilder.Delay(FuncConvert.ToFSharpFunc((Unit unitVar) => {
            // Resolved at run time inside Delay, as in getTabblesInFav.
            var uid = getUid();
            // Same four parameters as getTabblesInFav, including @noAuth as an output seeded with
            // 0.
            FSharpList<param> parList =
                FSharpList<param>.Cons
                ( param.NewParScalar
                  ( new paramScalar ( "@uname", uid.udUserName ) ),
                  FSharpList<param>.Cons
                  ( param.NewParScalar 
                    ( new paramScalar("@pwd", uid.udPassword) ),
                    FSharpList<param>.Cons
                    ( param.NewParScalar
                      ( new paramScalar("@machineName", 
                                        System.Environment.MachineName
                                       )
                        ),
                      FSharpList<param>.Cons
                      ( param.NewParScalarOut
                        ( new paramScalar ( "@noAuth", 0 ) ),
                          FSharpList<param>.Empty
                      )
                    )
                  )
                );
            // The procedure call is passed straight into Bind without a local, but the flow
            // matches getTabblesInFav.
            return DefaultAsyncBuilder.Bind
                   ( execStoredProcWithRetryDebugInfo(null, null, "", "getTabblesInComp", parList),
                     FuncConvert.ToFSharpFunc((storedProcResult x) => {
                            // The name match is case-sensitive and exact, and the cast to int
                            // fails if the procedure returns another type.
                            int noAuth_value =
                            (int) pickUnico(FuncConvert.ToFSharpFunc((SqlParameter pa) => string.Equals(pa.ParameterName, "@noAuth")), x.outParams).Value;
                          // The auth check happens before the tables are touched, so the
                          // conversion never runs on a failed check.
                          failIfNoAuth(noAuth_value);
                          // Only the data tables feed the result; the output parameters are
                          // consulted just for @noAuth.
                          return sqlServerInterop.phTabbleOfDataTables(x.tables); 
                          })
                   );
        }));
        
    public static FSharpAsync<FSharpList<ctInDbFormat>> getCategoriesForMenueAsync() =>
        DefaultAsyncBuilder.Delay(FuncConvert.ToFSharpFunc((Unit unitVar) => {
            // Read inside Delay, so each run of the async uses the user current at that moment.
            var uid = getUid();
            // Identical parameter set to the two touple readers, with @noAuth as the one output.
            FSharpList<param> parList =
                FSharpList<param>.Cons
                ( param.NewParScalar
                  ( new paramScalar ( "@uname", uid.udUserName ) ),
                  FSharpList<param>.Cons
                  ( param.NewParScalar 
                    ( new paramScalar("@pwd", uid.udPassword) ),
                    FSharpList<param>.Cons
                    ( param.NewParScalar
                      ( new paramScalar("@machineName", 
                                        System.Environment.MachineName
                                       )
                        ),
                      FSharpList<param>.Cons
                      ( param.NewParScalarOut
                        ( new paramScalar ( "@noAuth", 0 ) ),
                          FSharpList<param>.Empty
                      )
                    )
                  )
                );
            // Only the procedure name sets this apart from getTabblesInCompAsync up to the
            // conversion step.
            return DefaultAsyncBuilder.Bind
                        (execStoredProcWithRetryDebugInfo(null, null, "", "getCategoriesForMenue", parList),
                        FuncConvert.ToFSharpFunc((storedProcResult x) =>  {
                                // Same exact-name lookup and int cast of @noAuth as in the readers
                                // above.
                                int noAuth_value =
                                 (int) pickUnico(FuncConvert.ToFSharpFunc((SqlParameter pa) => string.Equals(pa.ParameterName, "@noAuth")), x.outParams).Value;
                              // The check precedes the category conversion, so a failure here
                              // means no tables are read.
                              failIfNoAuth(noAuth_value);
                              // Unlike the touple readers, the tables go to ctsOfDataTables, with
                              // null as its first argument, producing categories instead of
                              // touples.
                              return sqlServerInterop.ctsOfDataTables(null, x.tables); 
                              })
                        );}));
}
