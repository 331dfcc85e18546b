/*
 * Holds shared static state, an optional pending CancellationTokenSource and an attempt counter,
 * both hidden from the debugger's variable views.
 */
using System.Net.Http;
using System.Threading;
using System.Windows;
using Db;
using storage = Microsoft.FSharp.Core;
using unit = Microsoft.FSharp.Core.Unit;

namespace Caching
{
	internal static class CancellationState
	{
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal static storage.FSharpOption<CancellationTokenSource> PendingSource;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal static int Attempts;

		static CancellationState()
		{
			// A null FSharpOption is how F# represents None, so no source is pending at start;
			// Attempts starts at zero by default.
			PendingSource = null;
		}
	}
}
