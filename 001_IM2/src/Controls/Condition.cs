/*
 * Builds a named condition from XML test elements and evaluates it against a questionnaire:
 * ReadXml turns each known test type into a test, negated when not="true", and Update sets
 * CurrentState to whether all tests pass.
 */
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace Evvinia.CEApp.Forms.Questionnaire
{
	public class Condition
	{
		readonly List<IConditionTest> tests;

		public string Name {
			get;
			private set;
		}

		public Condition (string Name)
		{
			this.Name = Name;
			tests = new List<IConditionTest>();
		}

		public static Condition ReadXml(string name, XmlReader conditionNode)
		{
			var c = new Condition(name);
			// Loops until the reader has no more nodes, so every later element is scanned, not
			// just the children.
			while(conditionNode.Read())
			{
				if(conditionNode.NodeType == XmlNodeType.Element && conditionNode.Name == "test")
				{
					TestBase test = null;
					switch(conditionNode.GetAttribute("type"))
					{
						case "has-value":
							test = HasValueTest.ReadXml(conditionNode);
							break;
						case "value":
							test = ValueTest.ReadXml(conditionNode);
							break;
						case "group":
							test = GroupTest.ReadXml(conditionNode);
							break;
						case "all-group":
							test = AllGroupTest.ReadXml(conditionNode);
							break;
						case "any-group":
							test = AnyGroupTest.ReadXml(conditionNode);
							break;
					}
					// An unknown or missing type leaves test null, so the element is skipped.
					if(test != null)
					{
						var a = conditionNode.GetAttribute("not");
						test.Not = a == "true";
						c.tests.Add(test);
					}
				}
			}
			return c;
		}
		
		public void Update(Questionnaire q)
		{
			// With no tests, All yields true, so an empty condition holds.
			CurrentState = tests.All(t => t.Test(q));
		}
		
		public bool CurrentState {
			get;
			private set;
		}
	}
}
