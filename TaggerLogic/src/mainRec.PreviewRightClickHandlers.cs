/*
 * Wraps the preview right-button-down event of a ucTabbleTree as F# function values. One value
 * subscribes a MouseButtonEventHandler and another unsubscribes it. A factory turns a curried F#
 * callback into such a delegate through an adapter object. Two stateless singletons return unit,
 * one directly and one by completing an async activation with success.
 */
using System;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class AddPreviewRightClickHandler2 : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        /// <summary>
        /// The control whose event is changed; adding and removing must use the same control
        /// instance, or the removal detaches nothing.
        /// </summary>
        public ucTabbleTree kit;

        internal AddPreviewRightClickHandler2(ucTabbleTree kit)
        {
            this.kit = kit;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Preview events tunnel, so this handler sees the click before the control's child
            // elements do.
            kit.PreviewMouseRightButtonDown += eventDelegate;
            // F# represents the unit value as null.
            return null;
        }
    }

    [Serializable]
    internal sealed class RemovePreviewRightClickHandler2 : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public ucTabbleTree kit;

        internal RemovePreviewRightClickHandler2(ucTabbleTree kit)
        {
            this.kit = kit;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Detaches only a delegate equal to one that was added; removing a delegate that was
            // never added does nothing.
            kit.PreviewMouseRightButtonDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MouseButtonCallbackAdapter2
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackAdapter2(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            // InvokeFast applies sender and args in one call, without first building the partial
            // function for sender.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class MouseButtonHandlerFactory7 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerFactory7()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            // Each call makes a new adapter, so two handlers built from the same callback are
            // unequal delegates; to unsubscribe, pass the exact delegate that was added.
            return new MouseButtonEventHandler(new MouseButtonCallbackAdapter2(callback).Invoke);
        }

        internal static readonly MouseButtonHandlerFactory7 Instance = new MouseButtonHandlerFactory7();
    }

    [Serializable]
    internal sealed class UnitIdentity3 : FSharpFunc<Unit, Unit>
    {
        internal UnitIdentity3()
        {
        }

        public override Unit Invoke(Unit unitArg)
        {
            return null;
        }

        internal static readonly UnitIdentity3 Instance = new UnitIdentity3();
    }

    [Serializable]
    internal sealed class SucceedAsyncEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedAsyncEmpty()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedAsyncEmpty Instance = new SucceedAsyncEmpty();
    }
}
