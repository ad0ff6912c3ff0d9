/*
 * Abstract base for proxies of WPF controls, deriving from MarshalByRefObject so instances can be
 * used by reference across application domain boundaries. Subclasses supply the layout and
 * appearance properties. The base adds access by property name, which finds any public property of
 * the concrete runtime type by reflection, and a helper that raises PropertyChanged from subclass
 * setters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Reflection;

namespace DrukProject.Proxy
{
	public abstract class KontrolkaProxy : MarshalByRefObject, INotifyPropertyChanged
	{
		#region PROPERTIES

		public abstract List<string> ListaDodatkowychProperties { get; set; }

		public abstract bool Focusable { get; set; }

		public abstract double Height { get; set; }
		public abstract double Left { get; set; }
		public abstract object ToolTip { get; set; }
		public abstract int TabIndex { get; set; }
		public abstract double Top { get; set; }

		public abstract VerticalAlignment VerticalContentAlignment { get; set; }
		public abstract HorizontalAlignment HorizontalContentAlignment { get; set; }

		public abstract Visibility Visibility { get; set; }

		public abstract double Width { get; set; }

		#endregion
		//***************************************************************************************************//
		#region NOTIFYPROPERTY

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		//***************************************************************************************************//
		#region METHODS

		public bool ContainsProperty(string name)
		{
			bool wynik = false;
			// Scans the runtime type's public properties, so names declared only in a subclass
			// also match; the comparison is case-sensitive, so "width" does not match Width.
			PropertyInfo[] properties = this.GetType().GetProperties();

			for (int i = 0; i < properties.Length; i++)
			{
				PropertyInfo property = properties[i];

				if (String.Compare(name, property.Name) == 0)
				{
					wynik = true;
					break;
				}
			}

			return wynik;
		}

		public static object GetValue(KontrolkaProxy kontrolka, string name)
		{
			object wynik = null;

			// A null proxy or unknown name yields null rather than an exception, so callers cannot
			// tell a missing property from a null value.
			if (kontrolka != null && kontrolka.ContainsProperty(name))
			{
				wynik = kontrolka.GetType().GetProperty(name).GetValue(kontrolka, null);
			}

			return wynik;
		}

		public static void SetValue(KontrolkaProxy kontrolka, string name, object value)
		{
			// A null proxy or an unknown name is ignored silently.
			if (kontrolka != null && kontrolka.ContainsProperty(name))
			{
				kontrolka.GetType().GetProperty(name).SetValue(kontrolka, value, null);
			}

		}

		protected void OnPropertyChanged(string propertyName)
		{
			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}
			else
			{
				// The handler is copied to a local first so that an unsubscribe between the null
				// check and the call cannot leave a null delegate to invoke.
				PropertyChangedEventHandler handler = this.PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
		#endregion

	}
}
