/*
 * Persists only the username, one text file per session type, through the MvvmCross file store;
 * the password passed to SaveCredentials is dropped. LoadCredentials reads that file back and
 * wraps the name in a private credentials object whose Password is null. It returns null when the
 * file is missing or holds only whitespace. ClearCredentials deletes the same file, so all three
 * operations depend on GetFilename producing the same name for a given session type.
 */
using Cirrious.MvvmCross.Plugins.File;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;

namespace Swan.Android.Client.MvvmCross
{
	public class AndroidCredentialsService : ICredentialsService
	{
		/// <summary>
		/// GetFilename fills the placeholder with the session type's ToString text, so each session
		/// type gets its own file.
		/// </summary>
		private const string UsernameFilenameFormat = "username{0}.txt";

		private readonly IMvxFileStore fileStore;

		public AndroidCredentialsService(IMvxFileStore fileStore)
		{
			this.fileStore = fileStore;
		}

		public ICredentials LoadCredentials(SessionType sessionType)
		{
			string username = LoadUsernameFromFile(sessionType);
			if (username == null)
			{
				return null;
			}

			return new AndroidCredentials(username);
		}

		public void SaveCredentials(string username, string password, SessionType sessionType)
		{
			SaveUsernameToFile(username, sessionType);
		}

		public void ClearCredentials(SessionType sessionType)
		{
			DeleteUsernameFile(sessionType);
		}

		private string LoadUsernameFromFile(SessionType sessionType)
		{
			string username;
			if (!fileStore.TryReadTextFile(GetFilename(sessionType), out username))
			{
				return null;
			}
			// A file that is empty or whitespace-only counts as no saved user, the same as a
			// missing file.
			if (string.IsNullOrWhiteSpace(username))
			{
				return null;
			}
			return username;
		}

		private void DeleteUsernameFile(SessionType sessionType)
		{
			fileStore.DeleteFile(GetFilename(sessionType));
		}

		private void SaveUsernameToFile(string username, SessionType sessionType)
		{
			fileStore.WriteFile(GetFilename(sessionType), username);
		}

		private string GetFilename(SessionType sessionType)
		{
			return string.Format(UsernameFilenameFormat, sessionType);
		}
		private class AndroidCredentials : ICredentials
		{
			public string Username { get; private set; }

			public string Password { get { return null; } }

			public AndroidCredentials(string username)
			{
				Username = username;
			}
		}
	}
}
