/*
 * Checks logon details against the user table by counting matching rows, with subclasses choosing
 * whether a password is checked at all and whether it is compared as typed or as a salted hash.
 * ValidateLogonCredentials builds a count query on site and user, and adds the value from
 * GetPasswordCredential only when PasswordEnabled is set. ValidateUserCredentials runs that check
 * before loading the User. The parameterless constructor turns password checking off, which is all
 * NoPasswordLogonStrategy relies on, while the masked flag is only stored for callers to read.
 * Salt should be set before a hashing strategy validates, since it leads the hashed text.
 */
using System;
using System.Security.Cryptography;
using BraneRio;

namespace Evvinia.CEApp.Processes.UserActivities
{
	public abstract class LogonStrategyComposer : ILogonStrategy
	{
		private bool passwordEnabled;
		private bool passwordMasked;
		private string _salt;

		protected LogonStrategyComposer()
		{
			PasswordEnabled = false;
			PasswordMasked = false;
		}

		protected LogonStrategyComposer(bool masked)
		{
			PasswordEnabled = true;
			PasswordMasked = masked;
		}

		public bool PasswordEnabled
		{
			get { return passwordEnabled; }
		    private set { passwordEnabled = value; }
		}

		public bool PasswordMasked
		{
			get { return passwordMasked; }
		    private set { passwordMasked = value; }
		}

		public string Salt
		{
            get { return _salt; }
            set { _salt = value; }
		}

		/// <summary>
		/// Any count above zero passes, so duplicate user rows still validate; CountAll makes the
		/// query return a count, which is cast to int.
		/// </summary>
		public bool ValidateLogonCredentials(ILogonSource source)
		{
			int result;

			if (PasswordEnabled)
			{
				string passwordCredential = GetPasswordCredential(source);

				var uq = new MUserQuery();
				uq.es.CountAll = true;
			    uq.Where(uq.OperatingSiteID == source.OperatingSiteID, 
                         uq.UserID == source.UserID,
						 uq.Password == passwordCredential);

			    result = (int) uq.ExecuteScalar();
			}
			else
			{
				var uq = new MUserQuery();
				uq.es.CountAll = true;
			    uq.Where(uq.OperatingSiteID == source.OperatingSiteID, uq.UserID == source.UserID);
			    result = (int) uq.ExecuteScalar();
			}

			return result > 0;
		}

		/// <summary>
		/// Returns null when the check fails; on success a second query loads the user by site and
		/// ID.
		/// </summary>
		public User ValidateUserCredentials(ILogonSource source)
		{
			if (!ValidateLogonCredentials(source)) return null;
			return User.Get(source.OperatingSiteID, source.UserID);
		}

		/// <summary>
		/// True when the site has at least one user row; no user or password is checked.
		/// </summary>
		public bool ValidateUserDataForOperatingSite(string operatingSiteID)
		{
			var us = new MUserQuery();
			us.es.CountAll = true;
		    us.Where(us.OperatingSiteID == operatingSiteID);
		    int result = (int) us.ExecuteScalar();
			return result > 0;
		}

		/// <summary>
		/// The default compares the password exactly as the source supplies it.
		/// </summary>
		protected virtual string GetPasswordCredential(ILogonSource source)
		{
			return source.Password;
		}
	}

	public abstract class HashingLogonStrategyComposer : LogonStrategyComposer
	{
	    protected HashingLogonStrategyComposer(bool masked) : base(masked)
	    {
	    }

	    /// <summary>
	    /// Hashes Salt, UserID and Password joined with no separators, as UTF-8, with SHA-1, then
	    /// Base64; the 20-byte digest always gives a 28-character string to match the stored
	    /// password.
	    /// </summary>
	    protected override string GetPasswordCredential(ILogonSource source)
	    {
	        var hashSource = string.Format("{0}{1}{2}", Salt, source.UserID, source.Password);
	        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(hashSource);
	        var sha1Man = new SHA1Managed();
	        byte[] hashed = sha1Man.ComputeHash(bytes);
	        return Convert.ToBase64String(hashed);
	    }
	}

	public class MaskedHashedLogonStrategy : HashingLogonStrategyComposer
	{
	    public MaskedHashedLogonStrategy() : base(true){}
	}

	public class MaskedClearLogonStrategy : LogonStrategyComposer
	{
	    public MaskedClearLogonStrategy() : base(true){}
	}

	public class VisibleHashedLogonStrategy : HashingLogonStrategyComposer
	{
	    public VisibleHashedLogonStrategy() : base(false){}
	}

	public class VisibleClearLogonStrategy : LogonStrategyComposer
	{
	    public VisibleClearLogonStrategy() : base(false){}
	}

	public class NoPasswordLogonStrategy : LogonStrategyComposer
	{
	}
}
