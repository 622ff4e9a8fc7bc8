/*
 * A color picker whose palette list writes the chosen entry's color into SelectedColor, which
 * binds two-way by default. Choosing an entry sets a flag and clears the list selection. The next
 * mouse-up on the control then unchecks the toggle button and resets the flag, so that step
 * happens only once the click has finished. Clearing the selection lets the same color be chosen
 * again, because re-clicking an item that is still selected would raise no SelectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Colors = System.Drawing.Color;
using ListBox = System.Windows.Controls.ListBox;

namespace Aura.Controls.Primitive
{
    /// <summary>
    /// Interaction logic for CustomColorPicker.xaml
    /// </summary>
    public partial class CustomColorPicker
    {
        /// <summary>
        /// Carries a pick from the selection event to the end of the same click; set in
        /// ColorsListOnSelectionChanged and cleared in OnMouseUp.
        /// </summary>
        private bool _colorPicked;
        
        public static readonly DependencyProperty ColorsPaletteProperty =
            DependencyProperty.Register(nameof(ColorsPalette),
                typeof(ObservableCollection<ColorObject>),
                typeof(CustomColorPicker));

        public ObservableCollection<ColorObject> ColorsPalette
        {
            get => (ObservableCollection<ColorObject>) GetValue(ColorsPaletteProperty);
            set => SetValue(ColorsPaletteProperty, value);
        }
        
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor),
                typeof(Color?),
                typeof(CustomColorPicker),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Color? SelectedColor
        {
            get => (Color?) GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }


        public CustomColorPicker()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            _colorsList.SelectionChanged += ColorsListOnSelectionChanged;
        }
        
        private void ColorsListOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = (System.Windows.Controls.ListBox) sender;

            // Resetting SelectedIndex to -1 below raises SelectionChanged again with an empty
            // AddedItems, and this check makes that second call do nothing.
            if (e.AddedItems.Count > 0)
            {
                var colorObject = (ColorObject)e.AddedItems[0];
                SelectedColor = colorObject.Color;

                _colorPicked = true;
                listBox.SelectedIndex = -1;
            }
        }
        
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Mouse-ups that follow no pick leave the toggle button alone.
            if (_colorPicked)
            {
                _colorPickerToggleButton.IsChecked = false;
                _colorPicked = false;
            }
        }
    }

    /// <summary>
    /// Palette entry that pairs a System.Drawing color with a display name; two entries are equal
    /// when both color and name match.
    /// </summary>
    public class ColorObject
    {
        public Color Color { get; set; }
        public string Name { get; set; }

        public ColorObject(Color color, string name)
        {
            Color = color;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            var colorObject = obj as ColorObject;
            
            if (colorObject == null)
            {
                return false;
            }

            return colorObject.Color.Equals(Color) && colorObject.Name.Equals(Name);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
