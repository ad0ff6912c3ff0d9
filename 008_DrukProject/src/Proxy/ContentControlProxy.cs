/*
 * Wraps one WPF ContentControl so that its layout, focus, tooltip and alignment settings can be
 * read and written as overridden properties of the proxy base. Each getter reads the dependency
 * property straight from the wrapped control. Each setter compares against the current value,
 * writes only on a change and then calls OnPropertyChanged with the property's name. The proxy
 * keeps no copy of these values, so the control stays their only store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using DrukProject.Proxy;

namespace DrukProject.Proxy
{
	public class ContentControlProxy : KontrolkaProxy, IKontrolkaProxy
	{
		private ContentControl content;
		private List<string> listaDodatkowychProperties;

		[Browsable(false)]
		public ContentControl Component
		{
			get { return content;}
			set { content = value; }
		}
		
		/// <summary>
		/// Stores the control without checking it, so a null control makes every later property
		/// access throw.
		/// </summary>
		public ContentControlProxy(ContentControl control)
		{
			Component = control;
		}

		/// <summary>
		/// Held only in the proxy's own field, not on the control, and null until something assigns
		/// it.
		/// </summary>
		public override List<string> ListaDodatkowychProperties
		{
			get { return listaDodatkowychProperties;}
			set { listaDodatkowychProperties = value; }
		}
		
		/// <summary>
		/// These attributes hide the property from a property grid while marking it as one whose
		/// change notifies its parent property.
		/// </summary>
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Boolean Focusable
		{
			get { return (Boolean) Component.GetValue(ContentControl.FocusableProperty); }
			set
			{
				if(((Boolean) Component.GetValue(ContentControl.FocusableProperty)) != value)
				{
					Component.SetValue(ContentControl.FocusableProperty, value);
					// The name must match the property exactly, since listeners use it to know
					// which value changed; it is raised after SetValue, so handlers already read
					// the new value.
					OnPropertyChanged("Focusable");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Double Height
		{
			get { return (Double) Component.GetValue(ContentControl.HeightProperty); }
			set
			{
				if((Double) Component.GetValue(ContentControl.HeightProperty) != value)
				{
					Component.SetValue(ContentControl.HeightProperty, value);
					OnPropertyChanged("Height");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Double Left
		{
			// Left and Top are Canvas attached properties, so they move the control only when its
			// parent is a Canvas; elsewhere the value is stored but ignored by layout.
			get { return (Double) Component.GetValue(Canvas.LeftProperty); }
			set
			{
				if((Double) Component.GetValue(Canvas.LeftProperty) != value)
				{
					Component.SetValue(Canvas.LeftProperty, value);
					OnPropertyChanged("Left");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Object ToolTip
		{
			get { return Component.GetValue(ContentControl.ToolTipProperty); }
			set
			{
				// Object != compares references, so an equal but separate object, such as a new
				// string with the same text, is still written and announced.
				if(Component.GetValue(ContentControl.ToolTipProperty) != value)
				{
					Component.SetValue(ContentControl.ToolTipProperty, value);
					OnPropertyChanged("ToolTip");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Double Top
		{
			get { return (Double) Component.GetValue(Canvas.TopProperty); }
			set
			{
				if((Double) Component.GetValue(Canvas.TopProperty) != value)
				{
					Component.SetValue(Canvas.TopProperty, value);
					OnPropertyChanged("Top");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Visibility Visibility
		{
			get { return (Visibility) Component.GetValue(ContentControl.VisibilityProperty); }
			set
			{
				if((Visibility) Component.GetValue(ContentControl.VisibilityProperty) != value)
				{
					Component.SetValue(ContentControl.VisibilityProperty, value);
					OnPropertyChanged("Visibility");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Double Width
		{
			get { return (Double) Component.GetValue(ContentControl.WidthProperty); }
			set
			{
				// NaN never equals itself under !=, so assigning NaN, which WPF uses for automatic
				// Width, writes and notifies every time even when Width is already NaN.
				if((Double) Component.GetValue(ContentControl.WidthProperty) != value)
				{
					Component.SetValue(ContentControl.WidthProperty, value);
					OnPropertyChanged("Width");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override VerticalAlignment VerticalContentAlignment
		{
			get { return (VerticalAlignment) Component.GetValue(ContentControl.VerticalContentAlignmentProperty); }
			set
			{
				if((VerticalAlignment) Component.GetValue(ContentControl.VerticalContentAlignmentProperty) != value)
				{
					Component.SetValue(ContentControl.VerticalContentAlignmentProperty, value);
					OnPropertyChanged("VerticalContentAlignment");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override HorizontalAlignment HorizontalContentAlignment
		{
			get { return (HorizontalAlignment) Component.GetValue(ContentControl.HorizontalContentAlignmentProperty); }
			set
			{
				if((HorizontalAlignment) Component.GetValue(ContentControl.HorizontalContentAlignmentProperty) != value)
				{
					Component.SetValue(ContentControl.HorizontalContentAlignmentProperty, value);
					OnPropertyChanged("HorizontalContentAlignment");
				}
			}
		}
		[NotifyParentProperty(true)]
		[Browsable(false)]
		public override Int32 TabIndex
		{
			get { return (Int32) Component.GetValue(ContentControl.TabIndexProperty); }
			set
			{
				// Int32 comparison is exact, so any different index is written and announced.
				if((Int32) Component.GetValue(ContentControl.TabIndexProperty) != value)
				{
					Component.SetValue(ContentControl.TabIndexProperty, value);
					OnPropertyChanged("TabIndex");
				}
			}
		}
	}
}
