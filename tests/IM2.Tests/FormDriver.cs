using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IM2.Tests
{
	/// <summary>
	/// Answers the forms that a workflow shows (ShowDialog), as a user would, through the forms' own controls: each answer
	/// waits for the next shown form of its type and runs on the UI thread inside the form's modal loop. A form that
	/// nobody answers within the time limit is closed, so that no test waits for ever; the answers left over are the
	/// test's failure.
	/// </summary>
	public sealed class FormDriver : IDisposable
	{
		private readonly Queue<KeyValuePair<Type, Action<Form>>> answers = new Queue<KeyValuePair<Type, Action<Form>>>();
		private readonly HashSet<Form> answered = new HashSet<Form>();
		private readonly Timer timer = new Timer { Interval = 50 };
		private readonly List<string> shown = new List<string>();
		private DateTime deadline;
		private readonly TimeSpan limit;

		public FormDriver(int seconds = 20)
		{
			limit = TimeSpan.FromSeconds(seconds);
			deadline = DateTime.Now + limit;
			timer.Tick += OnTick;
			timer.Start();
		}

		/// <summary>The names of the forms seen, in order.</summary>
		public IList<string> Shown { get { return shown; } }

		/// <summary>The answers that no form took.</summary>
		public int Unanswered { get { return answers.Count; } }

		public FormDriver Answer<T>(Action<T> answer) where T : Form
		{
			answers.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => answer((T)f)));
			return this;
		}

		private void OnTick(object sender, EventArgs e)
		{
			Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
			if (form != null && answers.Count > 0 && answers.Peek().Key.IsInstanceOfType(form))
			{
				answered.Add(form);
				shown.Add(form.GetType().Name);
				deadline = DateTime.Now + limit;
				// Posted, so that the tick ends first: a form the answer opens (ShowDialog) is answered by the next ticks.
				Action<Form> answer = answers.Dequeue().Value;
				form.BeginInvoke((Action)(() => answer(form)));
			}
			else if (DateTime.Now > deadline)
			{
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					shown.Add("unanswered " + open.GetType().Name);
					open.DialogResult = DialogResult.Abort;
					open.Close();
				}
				deadline = DateTime.Now + limit;
			}
		}

		/// <summary>Finds a control of the form by name (Controls.Find), as the designer named it.</summary>
		public static T Find<T>(Control form, string name) where T : Control
		{
			return form.Controls.Find(name, true).OfType<T>().First();
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
