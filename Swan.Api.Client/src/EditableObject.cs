using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Swan.Api.Client.Extensions;

namespace Swan.Api.Client
{
	public class EditableObject : INotifyPropertyChanged
	{
		private readonly Dictionary<string, object> _editedProperties;
		protected EditableObject()
		{
			var t = GetType();
			var properties = t.GetProperties();
			_editedProperties = new Dictionary<string, object>(properties.Length);
		}

		internal string ToEditJson() { return _editedProperties.ToJson(); }

		protected void PropertyEdited(string propertyName, object newValue)
		{
			// Repeated edits overwrite, keeping only the latest value.
			_editedProperties[propertyName] = newValue;
			OnPropertyChanged(propertyName);
		}

		protected void PropertyEdited(string propertyName, EditableObject newValue)
		{
			var localEdited = newValue._editedProperties;
			// The child's own dictionary is stored by reference, so its later edits also appear in
			// this object's JSON.
			PropertyEdited(propertyName, localEdited);
		}

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copied first so a handler removed between the check and the call cannot leave it
			// null.
			var handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
