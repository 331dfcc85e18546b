/*
 * Builds F# function values and async workflows that look up a file extension's color in the
 * database and turn color rows into category results, plus helpers that add and remove left-button
 * handlers on a TextBlock. DeferredColorLookup yields a row of the same tuple shape that
 * ColorToCategoryMapper takes apart into a color-with-data option and an owner-only option.
 * TabblesCategoryResolver returns empty categories unless there is no on-the-fly alias and the
 * tabbles are a specific set. MouseEventHandlerFactory wraps a curried F# callback as a WPF
 * delegate that the attach and detach helpers accept.
 */
using System;
using Db;
using Microsoft.FSharp.Core;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using ColorRow = System.Tuple<byte?, byte?, byte?, string, int?>;
using CategResult = System.Tuple<Tabbles_decl.categOptWithData, Tabbles_decl.categOpt, int>;

using MBrush = System.Windows.Media.Brush;
using SColor = System.Windows.Media.Color;
using System.Windows.Media;

using Xceed.Wpf.Toolkit;

using Microsoft.FSharp.Linq.RuntimeHelpers;
using System.Windows.Controls;
using System.Windows.Input;

public static partial class mainSplit2
{
    public static FSharpFunc<Unit, FSharpAsync<ColorRow>> DeferredColorLookup(
                        Tabbles_decl.logicalExt lf)
    {
        // Nothing runs until the returned function is called with unit. Then ccr_toDel receives a
        // function of the entity context, and Delay holds back the body until the async itself is
        // run.
        return FSharpFunc<Unit, FSharpAsync<ColorRow>>.FromConverter(
            unitVar => sqlServerInterop.ccr_toDel<ColorRow>(
                FSharpFunc<tabblesEntities, FSharpAsync<ColorRow>>.FromConverter(
                    dd => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ColorRow>(
                        FSharpFunc<Unit, FSharpAsync<ColorRow>>.FromConverter(
                            unit2 => {
                                // The workflow first awaits Tabbles_decl.bg(), and only after that
                                // bind completes does it query dd.
                                FSharpAsync<Unit> bg = Tabbles_decl.bg();

                                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, ColorRow>(
                                    bg,
                                    FSharpFunc<Unit, FSharpAsync<ColorRow>>.FromConverter(
                                        _arg7 => {
                                            // The ref targets start as "" and null, so a lookup
                                            // that sets none of them yields the row (null, null,
                                            // null, "", null). The int returned into cowEach1 is
                                            // not used; only the ref values make up the row.
                                            string extraObs = "";
                                            byte? r1 = null, g1 = null, b1 = null;
                                            int? idOwner = null;

                                            int cowEach1 = dd.getColorOfExt(lf.lfeExt, lf.lfeIdUserOwner,
                                                                            ref r1, ref g1, ref b1,
                                                                            ref extraObs,
                                                                            ref idOwner);

                                            var Call = new ColorRow(r1, g1, b1, extraObs, idOwner);

                                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Call);
                                        }));
                            }
                        )
                    )
                )
            )
        );
    }


    public static FSharpFunc<Unit, FSharpAsync<CategResult>>
        TabblesCategoryResolver
                        (Misc.tabblesToAlter tabbles, FSharpOption<Misc.AkaEntry> akaOnTheFly)
    {
        return FSharpFunc<Unit, FSharpAsync<CategResult>>.FromConverter(unitVar => {
            // An F# None option is null here, so any Some alias returns empty categories with 0 at
            // once, without looking at the tabbles.
            if (akaOnTheFly != null) {
                var  Call = new CategResult
                            (Tabbles_decl.categOptWithData.Cow_none, Tabbles_decl.categOpt.Co_none, 0);

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Call);
            }

            // Only the TalTheseTabbles case goes on to ComputeCategoryForTabbles; every other case
            // gets the same empty result.
            if (!(tabbles is Misc.tabblesToAlter.TalTheseTabbles))
            {
                var Call = new CategResult
                           (Tabbles_decl.categOptWithData.Cow_none, Tabbles_decl.categOpt.Co_none, 0);

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Call);
            }

            return ComputeCategoryForTabbles(tabbles, null);
        });
    }

    public static FSharpFunc<ColorRow, FSharpAsync<CategResult>>
        ColorToCategoryMapper = FSharpFunc<ColorRow, FSharpAsync<CategResult>>.FromConverter(_arg8 => {

                // The tuple's items are read back to front: Item5 is the owner id, Item4 the extra
                // text, and Items 3 to 1 are blue, green and red.
                var idOwner = _arg8.Item5;
                var obs2 = _arg8.Item4;
                var b2 = _arg8.Item3;
                var g2 = _arg8.Item2;
                var r1 = _arg8.Item1;

                // A null string becomes None, while any non-null string, even "", becomes Some.
                var opFsharp = (obs2 == null)? null: FSharpOption<string>.Some(obs2);

                         // Calling .Value on idOwner or on any color byte throws
                         // InvalidOperationException when it is null, so this mapper needs a row
                         // with the owner and all three bytes set.
                         var colorWithObs = 
                        Tabbles_decl.categOptWithData.NewCow_some(idOwner.Value,
                                Color.FromRgb( r1.Value,
                                                g2.Value,
                                                b2.Value) ,
                                opFsharp ) ;

                 Tabbles_decl.categOpt colorOnly = Tabbles_decl.categOpt.NewCo_some(idOwner.Value);

                 // The third element is 0, the same as in the empty results.
                 var Call = new CategResult
                                 (colorWithObs, colorOnly, 0);

                 return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Call);});

    public static FSharpFunc<
                    MouseButtonEventHandler, Unit>
                        TextBlockMouseDownAttach
                        (System.Windows.Controls.TextBlock eventTarget)
    {
        // Returning null gives F# unit. For the detach helper's -= to remove a handler, it must
        // get the same delegate instance.
        return FSharpFunc<MouseButtonEventHandler, Unit>.FromConverter(eventDelegate => {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        });
    }

    public static FSharpFunc<
                    MouseButtonEventHandler, Unit>
                        TextBlockMouseDownDetach
                        (System.Windows.Controls.TextBlock eventTarget)
    {
        return FSharpFunc<MouseButtonEventHandler, Unit>.FromConverter(eventDelegate => {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        });
    }

    /// <summary>
    /// InvokeFast passes sender and then the event args to the curried callback in one call. Each
    /// call to this factory makes a new delegate, so keep that instance if it will be detached
    /// later.
    /// </summary>
    public static FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
        MouseEventHandlerFactory = FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>.FromConverter(
            callback => new MouseButtonEventHandler(
                (sender, e) => FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e)));

}
