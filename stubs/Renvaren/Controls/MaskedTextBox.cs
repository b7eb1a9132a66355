// Stand-in for Renvaren.Controls.MaskedTextBox: a text box that takes only what its mask allows (0 digit, 9 optional
// digit, L/? letter, A/a letter or digit, &/C any character, other characters literals put in as the user types),
// with the mask provider that checks the text.
using System;
using System.Text;
using System.Windows.Forms;

namespace Renvaren.Controls.MaskedTextBox
{
	public enum MaskFormat
	{
		ExcludePromptAndLiterals = 1
	}

	/// <summary>Holds the mask and the text and checks text against the mask.</summary>
	public class MaskedTextProvider
	{
		string text = string.Empty;

		public string Mask { get; set; }

		public string Text
		{
			get { return text; }
			set
			{
				value = value ?? string.Empty;
				if (value == text) return;
				text = value;
				if (TextChanged != null) TextChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler TextChanged;

		/// <summary>True when the input is a (possibly unfinished) text the mask allows.</summary>
		public virtual bool VerifyString(string input)
		{
			string mask = Mask;
			if (string.IsNullOrEmpty(mask) || string.IsNullOrEmpty(input)) return true;
			if (input.Length > mask.Length) return false;
			for (int i = 0; i < input.Length; i++)
				if (!Fits(mask[i], input[i])) return false;
			return true;
		}

		internal static bool IsLiteral(char m)
		{
			return "09#L?Aa&C".IndexOf(m) < 0;
		}

		internal static bool Fits(char m, char c)
		{
			switch (m)
			{
				case '0': case '9': return char.IsDigit(c);
				case '#': return char.IsDigit(c) || c == ' ' || c == '+' || c == '-';
				case 'L': case '?': return char.IsLetter(c);
				case 'A': case 'a': return char.IsLetterOrDigit(c);
				case '&': case 'C': return !char.IsControl(c);
				default: return c == m;
			}
		}
	}

	public class MaskedTextBox : TextBox
	{
		readonly MaskedTextProvider provider;

		public MaskedTextBox() : this(new MaskedTextProvider())
		{
		}

		public MaskedTextBox(MaskedTextProvider provider)
		{
			this.provider = provider ?? new MaskedTextProvider();
			PromptChar = '_';
		}

		public string Mask
		{
			get { return provider.Mask; }
			set
			{
				provider.Mask = value;
				if (!string.IsNullOrEmpty(value)) MaxLength = value.Length;
			}
		}

		public char PromptChar { get; set; }
		public MaskFormat TextMaskFormat { get; set; }

		/// <summary>The text; without the mask's literals when TextMaskFormat is ExcludePromptAndLiterals.</summary>
		public override string Text
		{
			get
			{
				string t = base.Text;
				string mask = Mask;
				if (TextMaskFormat != MaskFormat.ExcludePromptAndLiterals || string.IsNullOrEmpty(mask)) return t;
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < t.Length; i++)
				{
					if (i < mask.Length && MaskedTextProvider.IsLiteral(mask[i]) && t[i] == mask[i]) continue;
					if (PromptChar != '\0' && t[i] == PromptChar) continue;
					sb.Append(t[i]);
				}
				return sb.ToString();
			}
			set { base.Text = Fit(value); }
		}

		/// <summary>A text set in code goes into the mask's input positions, with the literals between them, as if typed.</summary>
		string Fit(string value)
		{
			string mask = provider == null ? null : Mask;
			if (string.IsNullOrEmpty(mask) || string.IsNullOrEmpty(value) || provider.VerifyString(value)) return value;
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				while (sb.Length < mask.Length && MaskedTextProvider.IsLiteral(mask[sb.Length]) && c != mask[sb.Length])
					sb.Append(mask[sb.Length]);
				if (sb.Length >= mask.Length || !MaskedTextProvider.Fits(mask[sb.Length], c)) break;
				sb.Append(c);
			}
			return sb.ToString();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			provider.Text = base.Text;
			base.OnTextChanged(e);
		}

		/// <summary>
		/// Puts the typed character in itself (so that a KeyPress handler may hand another character to base.OnKeyPress):
		/// at the caret, with the literals of the mask before it, if the mask allows it.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || ReadOnly || char.IsControl(e.KeyChar)) return;
			e.Handled = true;
			char c = e.KeyChar;
			if (CharacterCasing == CharacterCasing.Upper) c = char.ToUpper(c);
			else if (CharacterCasing == CharacterCasing.Lower) c = char.ToLower(c);
			string t = base.Text;
			int pos = Math.Min(SelectionStart, t.Length);
			string before = t.Substring(0, pos);
			string after = t.Substring(Math.Min(t.Length, pos + SelectionLength));
			string mask = Mask;
			if (string.IsNullOrEmpty(mask))
			{
				if (MaxLength > 0 && before.Length + after.Length >= MaxLength) return;
				base.Text = before + c + after;
				SelectionStart = before.Length + 1;
				SelectionLength = 0;
				return;
			}
			// put in the literals that come before the next input position
			while (before.Length < mask.Length && MaskedTextProvider.IsLiteral(mask[before.Length]) && c != mask[before.Length])
				before += mask[before.Length];
			if (before.Length >= mask.Length) return;
			string candidate = before + c;
			if (!provider.VerifyString(candidate)) return;
			string full = candidate + after;
			if (full.Length > mask.Length || !provider.VerifyString(full)) full = candidate;
			base.Text = full;
			SelectionStart = candidate.Length;
			SelectionLength = 0;
		}

	}
}
