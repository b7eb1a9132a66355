/*
 * Lets a provider add entries to a string-keyed map of predicates over JobProcessControllerBase.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.Processes {
	public interface ITaskProvider {
		void Populate(Dictionary<string, Predicate<JobProcessControllerBase>> executeTasks);
	}
}
