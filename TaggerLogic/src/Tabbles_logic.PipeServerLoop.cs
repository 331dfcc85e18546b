/*
 * Runs a repeating loop that creates a named pipe server for messages from Outlook and passes each
 * created server to receiveOneMessageFromOutlook. It is built from hand-made F# async closures.
 * WhileLoopStep repeats a delayed body from DelayCreatePipeServer while its condition holds. That
 * body runs CreatePipeServerStep inside a try-with whose handler turns any exception into
 * logAndGoOn. CreatePipeServerStep binds the pipe-creation async to CreatePipeServerHandler, which
 * chooses an action from the result case. The Bind classes hand a stored computation and binder to
 * AsyncPrimitives.Bind, and the Complete and Return classes finish an async with unit at once.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class Tabbles_logic
{
	internal sealed partial class CreatePipeServerHandler : FSharpFunc<Misc.createPipeServerResult, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Picks the next step from the creation result. Each success case (first, second or third
		/// try) calls receiveOneMessageFromOutlook with the created server during this Invoke,
		/// before the empty async is returned.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Misc.createPipeServerResult res)
		{
			switch (res)
			{
				case Misc.createPipeServerResult.CpsrOkFirstTry firstTry:
					receiveOneMessageFromOutlook(firstTry.Item);
					// Zero is an async that completes with unit straight away, so this round of
					// the loop ends here.
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				case Misc.createPipeServerResult.CpsrOkSecondTry secondTry:
					// The server was made on the second try; the first attempt's error text is
					// only logged and the server is still used.
					myLog.logPrint(string.Concat(">> failed creating pipe server for receiving from outlook: failed first attempt to create pipe server : ", secondTry.Item2), null, false);
					receiveOneMessageFromOutlook(secondTry.Item1);
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				// Item2 is logged as the second attempt's error, as the message text says. The
				// server in Item1 is then used as in the other success cases.
				case Misc.createPipeServerResult.CpsrOkThirdTry thirdTry:
					myLog.logPrint(string.Concat(">> failed creating pipe server for receiving from outlook: failed 2nd attempt to create pipe server : ", thirdTry.Item2), null, false);
					receiveOneMessageFromOutlook(thirdTry.Item1);
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				case Misc.createPipeServerResult.CpsrInternalErrorAfterCreatingPipeServer internalError:
				{
					// The server was created but an error followed, so no message is received this
					// round. The exception is turned into text for the report.
					string errorText = Tabbles_decl.stringOfException(internalError.Item);
					FSharpAsync<Unit> crashReport = Misc.sendSilentCrashIfEnoughTimePassed0("taskThatReceivesMessagesFromOutlook: internal error .", errorText, false);
					// The report async is started on its own and not awaited, so the handler
					// returns at once. The wrapper passed to Start handles exceptions from the
					// report itself, as its name suggests.
					FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(crashReport), null);
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}
				case Misc.createPipeServerResult.CpsrFailed failed:
				{
					// Both ways of creating the server failed. This is the one case that returns
					// an async with more work in it, not an empty one.
					myLog.logPrint(string.Concat(">> failed creating pipe server for receiving from outlook: failed in both ways : ", failed.Item), null, false);
					// The next round of the loop waits until bg() and then SleepThenContinueStep
					// have run, in that order.
					FSharpAsync<Unit> background = Tabbles_decl.bg();
					FSharpFunc<Unit, FSharpAsync<Unit>> sleepThenContinue = SleepThenContinueStep.SleepThenContinueInstance;
					return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(background, sleepThenContinue));
				}
				// Any other result case does nothing and ends the round.
				default:
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		/// <summary>
		/// A single shared instance, which CreatePipeServerStep uses as the binder for every
		/// creation result.
		/// </summary>
		internal static readonly CreatePipeServerHandler PipeServerResultHandlerInstance = new CreatePipeServerHandler();
	}

	[Serializable]
	internal sealed class BindPipeServerResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// The async that yields the pipe creation result. It runs first.
		/// </summary>
		public FSharpAsync<Misc.createPipeServerResult> computation;
		/// <summary>
		/// Receives the creation result and returns the async that continues the chain.
		/// </summary>
		public FSharpFunc<Misc.createPipeServerResult, FSharpAsync<Unit>> binder;

		internal BindPipeServerResult(FSharpAsync<Misc.createPipeServerResult> computation, FSharpFunc<Misc.createPipeServerResult, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Bind runs computation and passes its result to binder. The async that binder returns
			// then goes on with ctxt.
			return AsyncPrimitives.Bind<Unit, Misc.createPipeServerResult>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class CreatePipeServerStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal CreatePipeServerStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Only builds the creation async. No pipe exists until the returned async runs inside
			// the bind below.
			FSharpAsync<Misc.createPipeServerResult> createServer = Misc.createPipeServerSafeForMainExe("TABBLES_PIPE_FROM_OUTLOOK");
			FSharpFunc<Misc.createPipeServerResult, FSharpAsync<Unit>> handler = CreatePipeServerHandler.PipeServerResultHandlerInstance;
			return AsyncPrimitives.MakeAsync<Unit>(new BindPipeServerResult(createServer, handler));
		}

		internal static readonly CreatePipeServerStep CreatePipeServerStepInstance = new CreatePipeServerStep();
	}

	[Serializable]
	internal sealed class CompleteUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal CompleteUnitStep()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Compiled F# represents the unit value as null, so this completes ctxt with unit.
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitStep CompleteUnitStepInstance = new CompleteUnitStep();
	}

	[Serializable]
	internal sealed class CompleteUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal CompleteUnitFactory()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Each call wraps the same shared CompleteUnitStep, so the result is an async that
			// ends at once with unit.
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitStep.CompleteUnitStepInstance);
		}

		internal static readonly CompleteUnitFactory CompleteUnitFactoryInstance = new CompleteUnitFactory();
	}

	[Serializable]
	internal sealed class BindSleepFiftyContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindSleepFiftyContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Runs computation (the 50 ms sleep), then binder with its unit result.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class SleepFiftyMsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal SleepFiftyMsStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The sleep is bound to CompleteUnitFactory, so the whole async is just a 50 ms pause
			// that then completes with unit.
			FSharpAsync<Unit> sleep = FSharpAsync.Sleep(50);
			FSharpFunc<Unit, FSharpAsync<Unit>> next = CompleteUnitFactory.CompleteUnitFactoryInstance;
			return AsyncPrimitives.MakeAsync<Unit>(new BindSleepFiftyContinuation(sleep, next));
		}

		internal static readonly SleepFiftyMsStep SleepFiftyMsStepInstance = new SleepFiftyMsStep();
	}

	[Serializable]
	internal sealed class BindUnitContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindUnitContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Same bind shape as the other Bind classes: computation first, then binder with its
			// unit result.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class CompleteUnitReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal CompleteUnitReturn()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Completes immediately with unit; null stands for unit here.
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitReturn CompleteUnitReturnInstance = new CompleteUnitReturn();
	}

	[Serializable]
	internal sealed class ReturnCompletedStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal ReturnCompletedStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitReturn.CompleteUnitReturnInstance);
		}

		internal static readonly ReturnCompletedStep ReturnCompletedStepInstance = new ReturnCompletedStep();
	}

	[Serializable]
	internal sealed class BindSleepTwoSecondsContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindSleepTwoSecondsContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Runs the stored sleep, then the stored continuation.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class SleepTwoSecondsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal SleepTwoSecondsStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// 2000 ms, so this async pauses two seconds and then completes through
			// ReturnCompletedStep.
			FSharpAsync<Unit> sleep = FSharpAsync.Sleep(2000);
			FSharpFunc<Unit, FSharpAsync<Unit>> next = ReturnCompletedStep.ReturnCompletedStepInstance;
			return AsyncPrimitives.MakeAsync<Unit>(new BindSleepTwoSecondsContinuation(sleep, next));
		}

		internal static readonly SleepTwoSecondsStep SleepTwoSecondsStepInstance = new SleepTwoSecondsStep();
	}

	[Serializable]
	internal sealed class BindUnitSequence3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindUnitSequence3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Runs computation, then hands its unit result to binder in the same context.
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class TryWithExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		internal TryWithExceptionHandler()
		{
		}

		/// <summary>
		/// Always returns Some, so every exception from an attempt is logged and none
		/// escapes to end the loop.
		/// </summary>
		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(logAndGoOn("pipe server from Outlook", x));
		}

		internal static readonly TryWithExceptionHandler TryWithHandlerInstance = new TryWithExceptionHandler();
	}

	[Serializable]
	internal sealed class TryWithBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;

		internal TryWithBody(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// TryWith catches exceptions from the stored computation, which covers the pipe
			// creation and CreatePipeServerHandler. Because the handler returns Some, the
			// logAndGoOn async replaces the failed round's outcome.
			return AsyncPrimitives.TryWith<Unit>(ctxt, computation, TryWithExceptionHandler.TryWithHandlerInstance);
		}
	}

	[Serializable]
	internal sealed class DelayCreatePipeServer : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal DelayCreatePipeServer()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Delay makes CreatePipeServerStep run again each time this body starts. Each loop
			// round therefore creates a fresh pipe server and does not reuse one built earlier.
			FSharpAsync<Unit> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(CreatePipeServerStep.CreatePipeServerStepInstance);
			return AsyncPrimitives.MakeAsync<Unit>(new TryWithBody(body));
		}

		internal static readonly DelayCreatePipeServer DelayCreatePipeServerInstance = new DelayCreatePipeServer();
	}

	[Serializable]
	internal sealed class WhileLoopStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal WhileLoopStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Exceptions from a round are caught inside each body built by DelayCreatePipeServer,
			// not here. The loop goes on to its next round while AlwaysTrueFunc.AlwaysTrueInstance
			// returns true.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.While(AlwaysTrueFunc.AlwaysTrueInstance, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(DelayCreatePipeServer.DelayCreatePipeServerInstance));
		}

		internal static readonly WhileLoopStep WhileLoopStepInstance = new WhileLoopStep();
	}

	[Serializable]
	internal sealed class AlwaysTrueCondition : FSharpFunc<Unit, bool>
	{
		internal AlwaysTrueCondition()
		{
		}

		public override bool Invoke(Unit unitVar)
		{
			// Returns true on every call, so a while loop using this condition never stops because
			// of it.
			return true;
		}

		internal static readonly AlwaysTrueCondition AlwaysTrueConditionInstance = new AlwaysTrueCondition();
	}

	[Serializable]
	internal sealed class DrainPendingFileNotifications : FSharpFunc<Unit, FSharpList<string>>
	{
		internal DrainPendingFileNotifications()
		{
		}

		public override FSharpList<string> Invoke(Unit unitVar)
		{
			// The entries are copied into an immutable F# list before the shared collection is
			// cleared, so the returned list keeps them.
			FSharpList<string> pending = SeqModule.ToList<string>(Misc.gFilesToCallShChangeNotifyFlushEvery3Secs);
			// Clearing means the next call does not return these files again. For example, with
			// entries a and b, one call returns [a; b]; a second call with nothing added returns
			// an empty list.
			Misc.gFilesToCallShChangeNotifyFlushEvery3Secs.Clear();
			return pending;
		}

		internal static readonly DrainPendingFileNotifications DrainPendingFileNotificationsInstance = new DrainPendingFileNotifications();
	}

	[Serializable]
	internal sealed class CompleteUnitYield : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal CompleteUnitYield()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Finishes ctxt with unit and does no other work.
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompleteUnitYield CompleteUnitYieldInstance = new CompleteUnitYield();
	}

	[Serializable]
	internal sealed class ReturnCompletedYield : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal ReturnCompletedYield()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Builds a new async around the shared CompleteUnitYield instance on each call.
			return AsyncPrimitives.MakeAsync<Unit>(CompleteUnitYield.CompleteUnitYieldInstance);
		}

		internal static readonly ReturnCompletedYield ReturnCompletedYieldInstance = new ReturnCompletedYield();
	}

	[Serializable]
	internal sealed partial class UnitBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// The unit async that is run first.
		/// </summary>
		public FSharpAsync<Unit> computation;
		/// <summary>
		/// Called with the unit result of computation to produce the async that follows.
		/// </summary>
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal UnitBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
	}
}
