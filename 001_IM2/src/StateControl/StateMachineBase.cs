/*
 * Runs a state machine over states supplied by a subclass through GetState. ProcessNext runs each
 * state's function on the shared context and, for states of type ProcessNext, uses the returned
 * integer as an index into NextStates to pick the next state; any other state type stops the loop
 * after its function runs. A deferred state waits until the caller sets DeferredResult and calls
 * ResumeFromDeferred, then ProcessNext again. Any exception raised by a state is logged and
 * wrapped in StateMachineException.
 */
using log4net;
using System;

namespace Evvinia.CEApp.StateControl
{
	public class StateMachineException : Exception
	{
		public StateMachineException(string message, Exception innerException) : base( message, innerException )
		{}
	}

	public abstract class StateMachineBase
	{
		protected static readonly ILog Log = LogManager.GetLogger( typeof( StateMachineBase ) );
	}

	public abstract class StateMachineBase<TStateId, TStateContext> : StateMachineBase
	{
		public StateBase<TStateId, TStateContext>[] States;
		private int _deferredResult;
		private TStateId _currentStateID;
		private TStateContext _stateContext;


		protected abstract StateBase<TStateId, TStateContext> GetState( TStateId stateId );


		public int DeferredResult { get { return this._deferredResult; } set { this._deferredResult = value; } }
		public TStateId CurrentStateID { get { return this._currentStateID; } set { this._currentStateID = value; } }
		public TStateContext StateContext { get { return this._stateContext; } set { this._stateContext = value; } }

		//This constructor should no longer be used - it's a workaround for a bug in the .NET CF GenAsm compiler which crashes when using specific generics.
		[Obsolete("Workaround for GenAsm bug with specialisation of generics")]
		protected StateMachineBase()
		{ }

		protected StateMachineBase( TStateContext initialContext )
		{
			StateContext = initialContext;
			CurrentStateID = default( TStateId );
		}

		/// <summary>
		/// Puts the machine back to the default id, for example 0 for an int or the first
		/// zero-valued enum member.
		/// </summary>
		public void Reset()
		{
			CurrentStateID = default( TStateId );
		}

		public void ProcessNext( TStateId currentState )
		{
			CurrentStateID = currentState;
			ProcessNext();
		}

		/// <summary>
		/// Only moves to the state selected by DeferredResult and does not run it; the caller must
		/// call ProcessNext afterwards. For example, with NextStates {A, B} and DeferredResult 1
		/// the current state becomes B. A state that is not deferred leaves the current state
		/// unchanged.
		/// </summary>
		public void ResumeFromDeferred()
		{
			try
			{
				var state = GetState( CurrentStateID );
				if( state.StateType == StateTypeEnum.DeferredState )
				{
					CurrentStateID = GetState( CurrentStateID ).NextStates[DeferredResult];
				}
			}
			catch(Exception ex)
			{
				string errorMessage = string.Format( "Current state: {0}, deferred result: {1}", CurrentStateID, DeferredResult );
				Log.Warn( errorMessage );
				throw new StateMachineException( errorMessage, ex );
			}
		}

		public void ProcessNext()
		{
			do
			{
				// The context must implement IStateContext<TStateId>; this cast sits outside the
				// try block, so a failed cast is not wrapped in StateMachineException.
				IStateContext<TStateId> stateContext = (IStateContext<TStateId>)StateContext;
				stateContext.CurrentStateID = CurrentStateID;

				try
				{
					var state = GetState( CurrentStateID );
					int returnValue = state.Function( StateContext );
				
					if( state.StateType == StateTypeEnum.ProcessNext )
					{
						// The return value is the index of the next state; a value outside
						// NextStates throws and is wrapped below.
						CurrentStateID = state.NextStates[returnValue];
					}
					else
					{
						break;
					}
				}
				catch(Exception ex)
				{
					string errorMessage = string.Format( "Exception thrown in state {0}: {1}", CurrentStateID, ex.Message );
					Log.Warn( errorMessage );
					throw new StateMachineException( errorMessage, ex );
				}
			}
			while(true);
		}

		public override string ToString()
		{
			return string.Format( "CurrentStateID:{0}", CurrentStateID );
		}
	}
}
