/*
 * Holds one state of a state machine: its id, its type, the function it runs on the context, and
 * the successor states indexed by that function's return value.
 */
using System;

namespace Evvinia.CEApp.StateControl
{
	public class StateBase<TStateId, TStateContext>
	{
		private TStateId _stateID;
		private Converter<TStateContext, int> _function;
		private TStateId[] _nextStates;
		private StateTypeEnum _stateType;

		public TStateId StateID { get { return _stateID; } set { _stateID = value; } }
		public Converter<TStateContext, int> Function { get { return _function; } set { _function = value; } }
		public TStateId[] NextStates { get { return _nextStates; } set { _nextStates = value; } }
		public StateTypeEnum StateType { get { return _stateType; } set { _stateType = value; } }

		public StateBase(TStateId stateID, StateTypeEnum stateType, Converter<TStateContext, int> function, params TStateId[] nextStates)
		{
			StateID = stateID;
			Function = function;
			NextStates = nextStates;
			StateType = stateType;
		}
	}
}
