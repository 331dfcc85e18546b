/*
 * Loads a category's stored color and name from the database and shows them in a modal
 * category-edit dialog. If the user accepts, it writes the edited values back and then runs the
 * manage-colors panel step. Control moves through a chain of F# async pieces. ColorLoadWithToken
 * delays ColorLoadStep, which runs the query through sqlServerInterop.ccr_toDel and binds the row
 * list to ColorResultMapper, producing a (Color, name option) pair. ManageColorDialogFlow consumes
 * that pair and, on acceptance, binds setColorData to SaveThenRefresh. CategoryId is copied into
 * each step so the same category reaches both the query and the save.
 */
#pragma warning disable 1120
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.IO.Packaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;
using Microsoft.Win32;
using TaggerLibCSharp;
using Controls = System.Windows.Controls;
using Shapes = System.Windows.Shapes;

public static partial class mainSplit2
{
  /// <summary>
  /// Async body that completes at once with a fixed list of color rows. It hands value straight to
  /// the continuation's success path, so running it computes nothing.
  /// </summary>
  [Serializable]
  internal sealed class ReturnColorList : FSharpFunc<AsyncActivation<FSharpList<getColorDataResult>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<getColorDataResult> value;
    
    [DebuggerNonUserCode]
    internal ReturnColorList(FSharpList<getColorDataResult> value)
    {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getColorDataResult>> ctxt)
    {
      return AsyncActivation<FSharpList<getColorDataResult>>.Success(ctxt, value);
    }
  }
  
  [Serializable]
  internal sealed partial class DelayedColorQuery : FSharpFunc<Unit, FSharpAsync<FSharpList<getColorDataResult>>>
  {
    /// <summary>
    /// Category whose color row is read, paired with the data context that ColorQueryFactory
    /// receives.
    /// </summary>
    public int CategoryId;
    
    /// <summary>
    /// Data context supplied through ColorQueryFactory.Invoke, held so the delayed query runs
    /// against that same context.
    /// </summary>
    public tabblesEntities Entities;
    
    [DebuggerNonUserCode]
    internal DelayedColorQuery(int categoryId, tabblesEntities entities)
    {
      this.CategoryId = categoryId;
      this.Entities = entities;
    }
  }
  
  /// <summary>
  /// Given a data context, returns a delayed query for CategoryId. Because of Delay, no database
  /// work starts until the returned async is run, and each run invokes DelayedColorQuery again.
  /// </summary>
  [Serializable]
  internal sealed class ColorQueryFactory : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<getColorDataResult>>>
  {
    public int CategoryId;
    
    [DebuggerNonUserCode]
    internal ColorQueryFactory(int categoryId)
    {
      this.CategoryId = categoryId;
    }
    
    public override FSharpAsync<FSharpList<getColorDataResult>> Invoke(tabblesEntities entities)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<getColorDataResult>>(new DelayedColorQuery(CategoryId, entities));
    }
  }
  
  /// <summary>
  /// Hands ColorQueryFactory to sqlServerInterop.ccr_toDel, which supplies the tabblesEntities
  /// context. The result is the async list of color rows for CategoryId.
  /// </summary>
  [Serializable]
  internal sealed class ColorQueryStart : FSharpFunc<Unit, FSharpAsync<FSharpList<getColorDataResult>>>
  {
    public int CategoryId;
    
    [DebuggerNonUserCode]
    internal ColorQueryStart(int categoryId)
    {
      this.CategoryId = categoryId;
    }
    
    public override FSharpAsync<FSharpList<getColorDataResult>> Invoke(Unit unitVar)
    {
      return sqlServerInterop.ccr_toDel<FSharpList<getColorDataResult>>(new ColorQueryFactory(CategoryId));
    }
  }
  
  /// <summary>
  /// Same shape as ReturnColorList, but succeeds immediately with the mapped (Color, name option)
  /// pair instead of raw rows.
  /// </summary>
  [Serializable]
  internal sealed class ReturnColorTuple : FSharpFunc<AsyncActivation<Tuple<Color, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Tuple<Color, FSharpOption<string>> value;
    
    [DebuggerNonUserCode]
    internal ReturnColorTuple(Tuple<Color, FSharpOption<string>> value)
    {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Color, FSharpOption<string>>> ctxt)
    {
      return AsyncActivation<Tuple<Color, FSharpOption<string>>>.Success(ctxt, value);
    }
  }
  
  /// <summary>
  /// Turns the queried row list into the pair the dialog needs. It keeps no state, so one shared
  /// Instance serves every load.
  /// </summary>
  [Serializable]
  internal sealed class ColorResultMapper : FSharpFunc<FSharpList<getColorDataResult>, FSharpAsync<Tuple<Color, FSharpOption<string>>>>
  {
    [DebuggerNonUserCode]
    internal ColorResultMapper()
    {
    }
    
    public override FSharpAsync<Tuple<Color, FSharpOption<string>>> Invoke(FSharpList<getColorDataResult> d)
    {
      // Only the head of the result list is used; any further rows returned for the category are
      // ignored.
      getColorDataResult row = ListUtils.headSafe2<getColorDataResult>("c,cvm jcvvjf", d);
      // FromRgb always produces an opaque color with alpha 255. For example, r=255, g=128, b=0
      // gives #FFFF8000.
      Color color = Color.FromRgb(row.r, row.g, row.b);
      // A null name from the row becomes None, and any other value is wrapped. For example, "Blue"
      // becomes Some("Blue").
      FSharpOption<string> name = (string.Equals(row.name, null) ? null : FSharpOption<string>.Some(row.name));
      Tuple<Color, FSharpOption<string>> value = new Tuple<Color, FSharpOption<string>>(color, name);
      // Wrapped as an async that succeeds at once, so the mapper can serve as the binder in
      // BindColorResult.
      return AsyncPrimitives.MakeAsync<Tuple<Color, FSharpOption<string>>>(new ReturnColorTuple(value));
    }
    
    internal static readonly ColorResultMapper Instance = new ColorResultMapper();
  }
  
  /// <summary>
  /// Runs computation (the row query) and feeds its list to binder (the mapper), continuing ctxt
  /// with the mapped pair. If the query fails, binder is not reached.
  /// </summary>
  [Serializable]
  internal sealed class BindColorResult : FSharpFunc<AsyncActivation<Tuple<Color, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<getColorDataResult>> computation;
    
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<getColorDataResult>, FSharpAsync<Tuple<Color, FSharpOption<string>>>> binder;
    
    [DebuggerNonUserCode]
    internal BindColorResult(FSharpAsync<FSharpList<getColorDataResult>> computation, FSharpFunc<FSharpList<getColorDataResult>, FSharpAsync<Tuple<Color, FSharpOption<string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Tuple<Color, FSharpOption<string>>> ctxt)
    {
      return AsyncPrimitives.Bind<Tuple<Color, FSharpOption<string>>, FSharpList<getColorDataResult>>(ctxt, computation, binder);
    }
  }
  
  [Serializable]
  internal sealed class ColorLoadStep : FSharpFunc<Unit, FSharpAsync<Tuple<Color, FSharpOption<string>>>>
  {
    public int CategoryId;
    
    [DebuggerNonUserCode]
    internal ColorLoadStep(int categoryId)
    {
      this.CategoryId = categoryId;
    }
    
    public override FSharpAsync<Tuple<Color, FSharpOption<string>>> Invoke(Unit unitVar)
    {
      // The query is delayed so the database call happens only when this bound async actually
      // runs. Its rows then flow into the mapper.
      FSharpAsync<FSharpList<getColorDataResult>> colorQuery = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<getColorDataResult>>(new ColorQueryStart(CategoryId));
      FSharpFunc<FSharpList<getColorDataResult>, FSharpAsync<Tuple<Color, FSharpOption<string>>>> mapper = ColorResultMapper.Instance;
      return AsyncPrimitives.MakeAsync<Tuple<Color, FSharpOption<string>>>(new BindColorResult(colorQuery, mapper));
    }
  }
  
  /// <summary>
  /// Entry point of the load chain. Invoke returns a delayed ColorLoadStep, so calling it performs
  /// no database I/O until the returned async is started.
  /// </summary>
  [Serializable]
  internal sealed class ColorLoadWithToken : FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Tuple<Color, FSharpOption<string>>>>
  {
    public int CategoryId;
    
    [DebuggerNonUserCode]
    internal ColorLoadWithToken(int categoryId)
    {
      this.CategoryId = categoryId;
    }
    
    public override FSharpAsync<Tuple<Color, FSharpOption<string>>> Invoke(System.Threading.CancellationToken cancellationToken)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<Color, FSharpOption<string>>>(new ColorLoadStep(CategoryId));
    }
  }
  
  /// <summary>
  /// Subscribes a delegate to the captured button's Click event. The null return is the F# unit
  /// value.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    
    [DebuggerNonUserCode]
    internal AddClickHandler2(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Click += eventDelegate;
      return null;
    }
  }
  
  /// <summary>
  /// Counterpart of AddClickHandler2 that unsubscribes the delegate from the same button's Click
  /// event.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    
    [DebuggerNonUserCode]
    internal RemoveClickHandler2(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Click -= eventDelegate;
      return null;
    }
  }
  
  /// <summary>
  /// Adapts a curried F# function (sender, then args) to the RoutedEventHandler signature.
  /// InvokeFast applies both arguments in one call rather than through two partial applications.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedCallbackWrapper
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    
    public RoutedCallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }
  
  /// <summary>
  /// Builds a RoutedEventHandler from a curried function by wrapping it in RoutedCallbackWrapper.
  /// It is stateless and shared through Instance.
  /// </summary>
  [Serializable]
  internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal RoutedHandlerFactory()
    {
    }
    
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new RoutedCallbackWrapper(callback).Invoke);
    }
    
    internal static readonly RoutedHandlerFactory Instance = new RoutedHandlerFactory();
  }
  
  /// <summary>
  /// Click handler for the dialog's confirm button. Setting DialogResult to true is what makes
  /// ShowDialog in ManageColorDialogFlow return true, and that return value alone gates the save.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class DialogAcceptHandler
  {
    public wnd_category_edit win;
    
    public DialogAcceptHandler(wnd_category_edit win)
    {
      this.win = win;
    }
    
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      win.DialogResult = true;
      win.Close();
    }
  }
  
  /// <summary>
  /// Async body that succeeds immediately with unit, represented as null.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnit()
    {
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
    
    internal static readonly ReturnUnit Instance = new ReturnUnit();
  }
  
  /// <summary>
  /// Binder that ignores its input and returns an already-completed unit async. It ends
  /// SaveThenRefresh so that chain finishes with unit.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UnitAsyncFactory()
    {
    }
    
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>(ReturnUnit.Instance);
    }
    
    internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
  }
  
  /// <summary>
  /// Runs computation, then passes its unit result to binder, continuing ctxt with whatever
  /// binder's async yields.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  
  /// <summary>
  /// Runs as the binder after setColorData, so it starts only once the save has completed. It then
  /// runs the async returned by color_editing_bottom_panel for the same manage-colors window and
  /// finishes with unit.
  /// </summary>
  [Serializable]
  internal sealed class SaveThenRefresh : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    
    public wnd_manage_colors ColorsWindow;
    
    [DebuggerNonUserCode]
    internal SaveThenRefresh(Tabbles_decl.userData uid, wnd_manage_colors colorsWindow)
    {
      this.uid = uid;
      this.ColorsWindow = colorsWindow;
    }
    
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = color_editing_bottom_panel(uid, ColorsWindow, null);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(computation, binder));
    }
  }
  
  /// <summary>
  /// Same shape as BindUnitStep. Here it sequences the database save ahead of SaveThenRefresh, so
  /// the panel step starts only after the save succeeds; a failed save skips it.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  
  [Serializable]
  internal sealed class ManageColorDialogFlow : FSharpFunc<Tuple<Color, FSharpOption<string>>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Window that owns the modal edit dialog; it is also passed to init_cat_conf.
    /// </summary>
    public Window owner;
    
    /// <summary>
    /// Not used by the dialog itself; it is carried through to SaveThenRefresh.
    /// </summary>
    public Tabbles_decl.userData uid;
    
    public wnd_manage_colors ColorsWindow;
    
    /// <summary>
    /// Category whose color setColorData overwrites. It is the same id the load chain was built
    /// with.
    /// </summary>
    public int CategoryId;
    
    [DebuggerNonUserCode]
    internal ManageColorDialogFlow(Window owner, Tabbles_decl.userData uid, wnd_manage_colors colorsWindow, int categoryId)
    {
      this.owner = owner;
      this.uid = uid;
      this.ColorsWindow = colorsWindow;
      this.CategoryId = categoryId;
    }
    
    public override FSharpAsync<Unit> Invoke(Tuple<Color, FSharpOption<string>> colorAndName)
    {
      FSharpOption<string> name = colorAndName.Item2;
      Color color = colorAndName.Item1;
      // A new edit dialog is created on every invocation.
      wnd_category_edit editWindow = new TaggerLibCSharp.wnd_category_edit();
      // Seeds the dialog with the loaded color and the optional name; None means the stored row
      // had no name.
      MiscAfterDb.cad_dialog initialData = new MiscAfterDb.cad_dialog(color, name);
      mainSplit1.init_cat_conf<Window>(editWindow.cat_conf, initialData, owner);
      // The confirm button's label is set from the localized OK resource string.
      editWindow.cat_conf.lbl_create.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.ok);
      Controls.Button eventTarget = editWindow.cat_conf.btn_create;
      FSharpFunc<RoutedEventHandler, Unit> addHandler = new AddClickHandler2(eventTarget);
      FSharpFunc<RoutedEventHandler, Unit> removeHandler = new RemoveClickHandler2(eventTarget);
      FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> createHandler = RoutedHandlerFactory.Instance;
      // AddHandler passes the delegate to AddClickHandler2, so the net effect is btn_create.Click
      // += DialogAcceptHandler. The remove function and RoutedHandlerFactory serve the event
      // object's other subscription paths.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(addHandler, removeHandler, createHandler).AddHandler(new RoutedEventHandler(new DialogAcceptHandler(editWindow).Invoke));
      // The owner is set before ShowDialog, so the modal dialog is tied to that window while it is
      // open.
      Misc.setOwnerSafe(editWindow, owner);
      bool? flag = editWindow.ShowDialog();
      // ShowDialog returns true only through DialogAcceptHandler. Cancelling gives false, and
      // other closes give false or null. For example, null has GetValueOrDefault() false, so it is
      // treated like false and nothing is saved.
      if (flag.GetValueOrDefault() && flag.HasValue)
      {
        // Reads back the color and name as the user left them in the dialog controls.
        MiscAfterDb.cad_dialog editedData = MiscAfterDb.cdd_of_cat_config(editWindow.cat_conf);
        // Only the edited color's R, G and B bytes and the name are passed for CategoryId; the
        // color's alpha is not written.
        FSharpAsync<Unit> computation = dbFunctionsWithTransactions.setColorData(CategoryId, editedData.Color.R, editedData.Color.G, editedData.Color.B, editedData.Name);
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = new SaveThenRefresh(uid, ColorsWindow);
        return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(computation, binder));
      }
      // A declined dialog yields an async that does nothing, so no save and no panel step occur.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  
  [Serializable]
  internal sealed partial class ColorBindState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Async that yields the loaded (Color, name option) pair; its result is handed to binder.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<Color, FSharpOption<string>>> computation;
    
    /// <summary>
    /// Continuation from that pair to a unit async, the same shape as ManageColorDialogFlow.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<Color, FSharpOption<string>>, FSharpAsync<Unit>> binder;
    
    [DebuggerNonUserCode]
    internal ColorBindState(FSharpAsync<Tuple<Color, FSharpOption<string>>> computation, FSharpFunc<Tuple<Color, FSharpOption<string>>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
  }
}
#pragma warning restore 1120
