/*
 * Builds the WPF elements for a page's controls on the designer canvas, attaches or detaches their
 * event handlers, and responds to those events. DodajKontrolkiStrony filters a page's controls and
 * adds each created element to _designerCanvas. PodlaczZdarzeniaKontrolki removes every handler
 * first and adds it back only on request, so repeated calls leave at most one subscription. The
 * handlers save check-box and radio-button values, validate calculations on button clicks, show or
 * hide the summing button when the mouse is over text boxes, and refresh a combo box's filtered
 * items. The combo-box refresh runs once per focus session, guarded by _listaComboBoxOdswiezona, a
 * single flag shared by every combo box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DesignerCanvasProject;
using DostawcaDrukowProject.Calculations.Interfaces;
using DrukProject;
using DrukProject.Entities;
using DrukProject.Enums;
using DrukProject.Kontrolki;
using DrukProject.Property;
using StatusOperacji;
using WPFMessages;

namespace DostawcaDrukowProject.Entities
{
	public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
	{
		/// <summary>
		/// Adds one element per control of the page in collection order. When podlaczZdarzenia is
		/// false, the element is created without live handlers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DodajKontrolkiStrony(Strona strona, bool podlaczZdarzenia)
		{
			foreach (Kontrolka current in strona.Kontrolki)
			{
				// In read-only display, non-printable controls and interactive kinds (combo box,
				// button, list box) are skipped before any element is created.
				if (this.DisplayAsReadOnly)
				{
					if (!current.Printable)
					{
						continue;
					}
					if (current.Rodzaj == RodzajKontrolki.ComboBox || current.Rodzaj == RodzajKontrolki.Button || current.Rodzaj == RodzajKontrolki.ListBox)
					{
						continue;
					}
				}
				UIElement element = KontrolkaUtworz(current, podlaczZdarzenia);
				// KontrolkaUtworz may return null; such a control adds nothing to the canvas.
				if (element == null)
				{
					continue;
				}
				// Visibility is known only after the element exists, so this check comes after
				// creation. Hidden elements are dropped only in read-only mode; in editable mode
				// they still go on the canvas.
				if (this.DisplayAsReadOnly && element.Visibility != Visibility.Visible)
				{
					continue;
				}
				_designerCanvas.Children.Add(element);
			}
		}

		/// <summary>
		/// The element must be the WPF type that matches kontrolka.Rodzaj, because each case casts
		/// with as and subscribes directly. Because every handler is removed before it is added, a
		/// call with podlacz true attaches exactly one copy, and a call with false detaches
		/// everything this method manages.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PodlaczZdarzeniaKontrolki(UIElement element, Kontrolka kontrolka, bool podlacz)
		{
			kontrolka.PropertyChanged -= new PropertyChangedEventHandler(Kontrolka_PropertyChanged);
			if (podlacz)
			{
				kontrolka.PropertyChanged += new PropertyChangedEventHandler(Kontrolka_PropertyChanged);
			}
			switch (kontrolka.Rodzaj)
			{
				case RodzajKontrolki.Button:
				{
					Button przycisk = element as Button;
					przycisk.Click -= new RoutedEventHandler(Przycisk_Click);
					if (podlacz)
					{
						przycisk.Click += new RoutedEventHandler(Przycisk_Click);
					}
					break;
				}
				case RodzajKontrolki.CheckBox:
				{
					CheckBox checkBox = element as CheckBox;
					checkBox.Checked -= new RoutedEventHandler(KontrolkaProgram_Checked);
					checkBox.Unchecked -= new RoutedEventHandler(KontrolkaProgram_Unchecked);
					checkBox.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(KontrolkaProgram_IsEnabledChanged);
					if (podlacz)
					{
						checkBox.Checked += new RoutedEventHandler(KontrolkaProgram_Checked);
						checkBox.Unchecked += new RoutedEventHandler(KontrolkaProgram_Unchecked);
						checkBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(KontrolkaProgram_IsEnabledChanged);
					}
					checkBox.IsEnabled = checkBox.IsEnabled;
					break;
				}
				case RodzajKontrolki.ComboBox:
				{
					ComboBox comboBox = element as ComboBox;
					comboBox.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
					comboBox.Loaded -= new RoutedEventHandler(KontrolkaListy_Loaded);
					comboBox.GotFocus -= new RoutedEventHandler(ComboBox_GotFocus);
					comboBox.LostFocus -= new RoutedEventHandler(ComboBox_LostFocus);
					// SelectionChanged is only removed here, never added; KontrolkaListy_Loaded
					// attaches it once the box has loaded.
					if (podlacz)
					{
						comboBox.Loaded += new RoutedEventHandler(KontrolkaListy_Loaded);
						comboBox.GotFocus += new RoutedEventHandler(ComboBox_GotFocus);
						comboBox.LostFocus += new RoutedEventHandler(ComboBox_LostFocus);
					}
					break;
				}
				case RodzajKontrolki.RadioButton:
				{
					RadioButton radioButton = element as RadioButton;
					radioButton.Checked -= new RoutedEventHandler(KontrolkaProgram_Checked);
					radioButton.Unchecked -= new RoutedEventHandler(KontrolkaProgram_Unchecked);
					radioButton.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(KontrolkaProgram_IsEnabledChanged);
					if (podlacz)
					{
						radioButton.Unchecked += new RoutedEventHandler(KontrolkaProgram_Unchecked);
						radioButton.Checked += new RoutedEventHandler(KontrolkaProgram_Checked);
						radioButton.IsEnabledChanged += new DependencyPropertyChangedEventHandler(KontrolkaProgram_IsEnabledChanged);
					}
					radioButton.IsEnabled = radioButton.IsEnabled;
					break;
				}
				case RodzajKontrolki.TextBox:
				{
					TextBox textBox = element as TextBox;
					textBox.LostFocus -= new RoutedEventHandler(OnUpdateControl);
					textBox.PreviewTextInput -= new TextCompositionEventHandler(OnPreviewTextInput);
					textBox.TextChanged -= new TextChangedEventHandler(OnTextChanged);
					// Pasting is an attached DataObject event, so it goes through the Add/Remove
					// helpers rather than a CLR event on the TextBox.
					DataObject.RemovePastingHandler(textBox, new DataObjectPastingEventHandler(OnPasting));
					textBox.PreviewKeyDown -= new KeyEventHandler(KontrolkaProgram_PreviewKeyDown);
					textBox.PreviewDrop -= new DragEventHandler(OnPreviewDrop);
					textBox.MouseEnter -= new MouseEventHandler(KontrolkaProgram_MouseEnter);
					textBox.MouseLeave -= new MouseEventHandler(KontrolkaProgram_MouseLeave);
					textBox.PreviewMouseRightButtonUp -= new MouseButtonEventHandler(KontrolkaProgram_PreviewMouseRightButtonUp);
					if (podlacz)
					{
						textBox.LostFocus += new RoutedEventHandler(OnUpdateControl);
						textBox.PreviewTextInput += new TextCompositionEventHandler(OnPreviewTextInput);
						textBox.TextChanged += new TextChangedEventHandler(OnTextChanged);
						DataObject.AddPastingHandler(textBox, new DataObjectPastingEventHandler(OnPasting));
						textBox.PreviewKeyDown += new KeyEventHandler(KontrolkaProgram_PreviewKeyDown);
						textBox.PreviewDrop += new DragEventHandler(OnPreviewDrop);
						textBox.MouseEnter += new MouseEventHandler(KontrolkaProgram_MouseEnter);
						textBox.MouseLeave += new MouseEventHandler(KontrolkaProgram_MouseLeave);
						textBox.PreviewMouseRightButtonUp += new MouseButtonEventHandler(KontrolkaProgram_PreviewMouseRightButtonUp);
					}
					break;
				}
				case RodzajKontrolki.ListBox:
				{
					ListBox listBox = element as ListBox;
					listBox.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
					listBox.Loaded -= new RoutedEventHandler(KontrolkaListy_Loaded);
					// As with the combo box, OnSelectionChanged is attached later by
					// KontrolkaListy_Loaded.
					if (podlacz)
					{
						listBox.Loaded += new RoutedEventHandler(KontrolkaListy_Loaded);
					}
					break;
				}
			}
			// Only controls with a non-empty AdresDoStrony have their OpenWebAddress mouse-up
			// handler touched.
			if (!string.IsNullOrEmpty(kontrolka.AdresDoStrony))
			{
				element.PreviewMouseUp -= new MouseButtonEventHandler(OpenWebAddress);
				if (podlacz)
				{
					element.PreviewMouseUp += new MouseButtonEventHandler(OpenWebAddress);
				}
			}
			// KeyDown and GotFocus apply to every kind of control. The early return when podlacz
			// is false leaves them detached.
			element.KeyDown -= new KeyEventHandler(KontrolkaProgram_KeyDown);
			element.GotFocus -= new RoutedEventHandler(KontrolkaProgram_GotFocus);
			if (!podlacz)
			{
				return;
			}
			element.KeyDown += new KeyEventHandler(KontrolkaProgram_KeyDown);
			element.GotFocus += new RoutedEventHandler(KontrolkaProgram_GotFocus);
		}

		/// <summary>
		/// The list is re-filtered only once per focus session. _listaComboBoxOdswiezona is set after a
		/// successful refresh and is cleared on focus loss. This stops the items from being rebuilt
		/// again, for example when focus returns from the opened drop-down.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComboBox_GotFocus(object sender, RoutedEventArgs e)
		{
			if (!_listaComboBoxOdswiezona)
			{
				OdswiezListeComboBox(sender as ComboBox);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComboBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// The shared flag is reset only if the pointer is not over the box. Losing focus while
			// the pointer is still on the box keeps the flag set, so the next GotFocus does not
			// rebuild the items.
			if (!(sender as ComboBox).IsMouseOver)
			{
				_listaComboBoxOdswiezona = false;
			}
		}

		/// <summary>
		/// Finds the control by the element's Name and builds the filtered list from its
		/// ItemsSource and GrupyDoFiltrowania. A null or empty result leaves the items unchanged
		/// and the flag unset, so the next focus event tries again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OdswiezListeComboBox(ComboBox comboBox)
		{
			if (comboBox == null)
			{
				return;
			}
			Kontrolka kontrolka = Druk.KontrolkaByGuid(comboBox.Name);
			if (kontrolka == null)
			{
				return;
			}
			List<MyItemStringDecimal> lista = DrukProject.Helpers.KontrolkaHelper.GetFilteredListForMyItemStringDecimal(kontrolka.ItemsSource, kontrolka.GrupyDoFiltrowania);
			if (lista == null || !lista.Any())
			{
				return;
			}
			// The selected item is read before ItemsSource is replaced, because the new source
			// replaces the items the old index pointed to.
			object zaznaczony = (comboBox.SelectedIndex > -1) ? comboBox.Items.GetItemAt(comboBox.SelectedIndex) : null;
			comboBox.ItemsSource = lista;
			if (zaznaczony != null)
			{
				// The old selection is found again by Wartosc, not by object identity; every item
				// is assumed to be a MyItemStringDecimal. Example: an old selection with Wartosc 5
				// that now sits at index 1 gives SelectedIndex 1. If no item has Wartosc 5, the
				// index stays -1 and the selection is cleared.
				int selectedIndex = -1;
				for (int i = 0; i < comboBox.Items.Count; i++)
				{
					if ((zaznaczony as MyItemStringDecimal).Wartosc == (comboBox.Items[i] as MyItemStringDecimal).Wartosc)
					{
						selectedIndex = i;
						break;
					}
				}
				comboBox.SelectedIndex = selectedIndex;
			}
			_listaComboBoxOdswiezona = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaProgram_MouseEnter(object sender, MouseEventArgs e)
		{
			if (CzyPokazacSumator(sender as Control))
			{
				SumatorButtonPokaz(sender as Control);
			}
		}

		/// <summary>
		/// The control must be a TextBox. If Druk.PokazSumatorWDruku is off, the button shows only
		/// when the control already has a result accepted by JestNordazoSumator. If it is on, the
		/// control must hold a DECIMAL value, be enabled, and not have ZablokujSumator set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CzyPokazacSumator(Control control)
		{
			bool result = false;
			Kontrolka kontrolka = Druk.KontrolkaByGuid((control as TextBox).Name);
			if (kontrolka != null)
			{
				if (!Druk.PokazSumatorWDruku)
				{
					result = CzySumatorMaWynik(control);
				}
				else
				{
					result = CzyKwota(kontrolka) && control.IsEnabled && !TextBoxExtension.GetZablokujSumator(control);
				}
			}
			return result;
		}

		/// <summary>
		/// True only when SumatorResult is non-null and JestNordazoSumator accepts it. An unknown
		/// control name gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CzySumatorMaWynik(Control control)
		{
			bool result = false;
			Kontrolka kontrolka = Druk.KontrolkaByGuid((control as TextBox).Name);
			if (kontrolka != null)
			{
				result = (kontrolka.SumatorResult != null && WzoryDrukowMechanizmy.Mechanizmy.JestNordazoSumator(kontrolka.SumatorResult));
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CzyKwota(Kontrolka kontrolka)
		{
			// Only DECIMAL-typed controls count as amounts for the summing button.
			return kontrolka.TypWartosci == TypWartosci.DECIMAL;
		}

		/// <summary>
		/// Hides the summing button on every mouse leave, whether or not it was shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaProgram_MouseLeave(object sender, MouseEventArgs e)
		{
			SumatorSchowaj();
		}

		/// <summary>
		/// When the summing button applies, the right-button release is marked handled, so the
		/// TextBox's own handling of that release does not run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaProgram_PreviewMouseRightButtonUp(object sender, MouseEventArgs e)
		{
			if (CzyPokazacSumator(sender as TextBox))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Validates the calculations tied to the button's Uid and shows any failure with the main
		/// window as owner. The click is marked handled whether validation succeeds or fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Przycisk_Click(object sender, RoutedEventArgs e)
		{
			Status status = ValidateCalculations((sender as UIElement).Uid);
			if (!status.Success)
			{
				Error.Show(status.Message, status.Details, Application.Current.MainWindow);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Checked and Unchecked both store the element's current value through
		/// KontrolkaWartoscZapisz, so either state change is saved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaProgram_Checked(object sender, RoutedEventArgs e)
		{
			KontrolkaWartoscZapisz(sender as UIElement);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaProgram_Unchecked(object sender, RoutedEventArgs e)
		{
			KontrolkaWartoscZapisz(sender as UIElement);
		}

		/// <summary>
		/// Re-runs coercion of IsEnabled. No local value is stored, so the state still follows
		/// the parent and any binding stays in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaProgram_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as UIElement).CoerceValue(UIElement.IsEnabledProperty);
		}

		/// <summary>
		/// Loaded can fire again when an element re-enters the visual tree. Removing the handler
		/// before adding it keeps a single OnSelectionChanged subscription per list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KontrolkaListy_Loaded(object sender, RoutedEventArgs e)
		{
			if (sender is ComboBox)
			{
				(sender as ComboBox).SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
				(sender as ComboBox).SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
			}
			else if (sender is ListBox)
			{
				(sender as ListBox).SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
				(sender as ListBox).SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
			}
		}
	}
}
