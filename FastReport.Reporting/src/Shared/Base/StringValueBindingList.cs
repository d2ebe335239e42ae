using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace FastReport.Reporting.Shared.Base
{
	/// <summary>
	/// Keeps Items and Value in step in both directions. The Value setter fills Items with boxed
	/// decimals.
	/// </summary>
	[DebuggerDisplay("Count={this.Items.Count}  Value={Value}")]
	public class StringValueBindingList : INotifyPropertyChanged
	{
		#region Private Fields

		/// <summary>
		/// Character used to seperate list values
		/// </summary>
		private const char TOKENIZER = ';';

		/// <summary>
		/// Original serialized string
		/// </summary>
		private string myValue = string.Empty;

		/// <summary>
		/// Used to surpress updates while collections are updated
		/// </summary>
		private bool supressEvents = false;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FastReport.Reporting.Shared.Base.StringValueBindingList"/> class.
		/// </summary>
		public StringValueBindingList()
		{
			Items = new BindingList<object>();
			Items.ListChanged += OnListChanged;
		}

		#endregion Public Constructors

		#region Public Events

		/// <summary>
		/// Dynamic property changed handler
		/// </summary>
		private event PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// Dynamic property changed handler
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				this._propertyChanged += value;
			}
			remove
			{
				this._propertyChanged -= value;
			}
		}

		#endregion Public Events

		#region Public Properties

		/// <summary>
		/// Value of items in the collection
		/// </summary>
		public string Value
		{
			get { return myValue; }

			set
			{
				if (value != myValue)
				{
					// parse the items first, so text that does not parse changes nothing
					var parsedValues = StringToCollection<decimal>(value);

					// Value keeps the caller's text as given, e.g. "1;2" stays "1;2" rather than
					// becoming "1;2;".
					myValue = value;

					// prevent events while constructing the collection
					supressEvents = true;

					// add in new items
					foreach (decimal item in parsedValues)
					{
						// Duplicates collapse, so "1;1" gives one item. New items are appended, so
						// the order of Items can differ from the order in the text.
						if (!Items.Contains(item))
							Items.Add(item);
					}

					// remove lost items
					var removeThese = Items.ToList();
					// Iterates a snapshot because removing from Items while enumerating it would
					// throw.
					foreach (decimal item in removeThese)
					{
						if (!parsedValues.Contains(item))
							Items.Remove(item);
					}

					// resume firing events
					supressEvents = false;

					// notify subscribers that Value has changed;
					OnPropertyChanged("Value");
				}
			}
		}

		/// <summary>
		/// Array of values
		/// </summary>
		public BindingList<object> Items { get; private set; }

		#endregion Public Properties

		#region Private Methods

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (!supressEvents)
			{
				var parsedItems = CollectionToString(Items);
				// Serialized text always ends in ';', so after any list edit Value takes that
				// form. For example, items 1 and 2.5 give "1;2.5;".
				if (parsedItems.ToString() != Value)
				{
					myValue = parsedItems.ToString();
					OnPropertyChanged("Value");
				}
			}
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Source Dataset as list
		/// </summary>
		/// <param name="listOfValues"></param>
		/// <returns></returns>
		public static string CollectionToString(IEnumerable listOfValues)
		{
			// Every item is followed by the separator, and an empty list gives "".
			// Convert.ToString formats with the current culture.
			StringBuilder parsedValue = new StringBuilder();
			// Assemble the seperated string
			foreach (var item in listOfValues)
			{
				parsedValue.Append(Convert.ToString(item));
				parsedValue.Append(TOKENIZER);
			}
			return parsedValue.ToString();
		}

		/// <summary>
		/// Source dataset as untyped collection
		/// </summary>
		/// <typeparam name="Typ"></typeparam>
		/// <param name="values"></param>
		/// <returns></returns>
		public static IEnumerable<Typ> StringToCollection<Typ>(string values)
		{
			var parsedItems = new List<Typ>();
			var tokens = values.Split(new char[] { TOKENIZER });
			foreach (string token in tokens)
			{
				// Empty and blank tokens are skipped, so the trailing ';' written by
				// CollectionToString reads back cleanly. A token that cannot be converted makes
				// ChangeType throw.
				if (token.Trim().Length > 0)
				{
					parsedItems.Add((Typ)Convert.ChangeType(token, typeof(Typ)));
				}
			}
			return parsedItems;
		}

		public override string ToString()
		{
			return Value;
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Notifies registered consumers that a property changed
		/// </summary>
		/// <param name="propertyName"></param>
		private void OnPropertyChanged(string propertyName)
		{
			if (this._propertyChanged != null)
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion Private Methods
	}
}
