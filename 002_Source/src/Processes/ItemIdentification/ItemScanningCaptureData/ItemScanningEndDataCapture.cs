/*
 * Describes one end-of-process data capture: its optional id, whether it is optional, the items
 * and Codes it covers, and its obtained and pending flags.
 */
using System;
using System.Collections.Generic;
using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification {
	public interface IEndDataCapture {
		Guid? ID							{ get; set; }
		bool Optional						{ get; set; }
		List<EndItemDetails> Items		{ get; set; }
		List<Code> Codes					{ get; set; }
		string StringCodes				{ get; }
		bool DataObtained					{ get; set; }
		bool DataPending					{ get; set; }
	}
	
	public enum EndDataType { PHT, COM, QST, SIG }
}
