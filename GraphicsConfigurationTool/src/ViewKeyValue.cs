/*
 * Key and value pair that notifies bound views when either part changes, with closed forms for int
 * and string keys. Each setter returns early when the new value Equals the stored one, so
 * assigning the same value raises no PropertyChanged.
 */
using System.ComponentModel;

namespace GraphicsConfigurationTool
{
	public class ViewKeyValue<KeyType, ValueType> : INotifyPropertyChanged
	{
		private KeyType key;
		private ValueType value;

		public void Initialize()
		{
		}
		public ViewKeyValue()
		{
		}
		public ViewKeyValue(KeyType key, ValueType value)
		{
			this.key = key;
			this.value = value;
		}
		public KeyType Key
		{
			get { return key; }
			set
			{
				if (key.Equals(value)) { return; }
				key = value;
				RaisePropertyChanged("Key");
			}
		}
		public ValueType Value
		{
			get { return this.value; }
			set
			{
				if (this.value.Equals(value)) { return; }
				this.value = value;
				RaisePropertyChanged("Value");
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			var t = PropertyChanged;
			if (t != null) { t(this, new PropertyChangedEventArgs(propertyName)); }
		}
	}
	/// <summary>
	/// Used by Data for its option lists: the int key is the value kept in the setting and the
	/// string is its label.
	/// </summary>
	public class ViewIntString : ViewKeyValue<int, string>
	{
		public ViewIntString(int key, string value) : base(key, value) { }
	}
	public class ViewStringString : ViewKeyValue<string, string>
	{
		public ViewStringString(string key, string value) : base(key, value) { }
	}
}
