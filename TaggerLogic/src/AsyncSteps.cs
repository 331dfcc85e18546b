using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// The three plain steps of an F# async workflow, as bases for the closures of the modules after
/// the database: return a value, bind a computation to its
/// continuation, and hand back a computation built before.
/// </summary>
internal class AsyncValue<T> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
{
    public T value;

    internal AsyncValue(T value)
    {
        this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<T> ctxt)
    {
        return AsyncActivation<T>.Success(ctxt, value);
    }
}

internal class AsyncBinding<T, U> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
{
    public FSharpAsync<U> computation;
    public FSharpFunc<U, FSharpAsync<T>> binder;

    internal AsyncBinding(FSharpAsync<U> computation, FSharpFunc<U, FSharpAsync<T>> binder)
    {
        this.computation = computation;
        this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<T> ctxt)
    {
        return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
}

internal class AsyncThen<T> : FSharpFunc<Unit, FSharpAsync<T>>
{
    public FSharpAsync<T> computation;

    internal AsyncThen(FSharpAsync<T> computation)
    {
        this.computation = computation;
    }

    public override FSharpAsync<T> Invoke(Unit unitVar)
    {
        return computation;
    }
}
