/*
 * Two-thumb slider whose integer StartValue and EndValue are drawn as thumb positions and a
 * selection track on a Canvas template. OnApplyTemplate fetches the named parts for the current
 * orientation, measures the thumb and track, lays out the borders and hooks the thumb drags. A
 * drag turns pixels into a tick value and assigns StartValue or EndValue. The property-changed
 * callbacks then turn that value back into pixels through the ThumbMinPosition and
 * ThumbMaxPosition setters, which move the thumb and resize the selection track. The start thumb
 * is fetched and driven only in vertical orientation; horizontally the selection stays anchored at
 * the left edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Aura.Controls.Primitive
{
    public class RangeSlider : UserControl
    {
	#region Variables

	private Border _selectionTrack;
	private Border _sliderTrack;
	private Border _sliderBorder;
	private Thumb _thMin;
	private Thumb _thMax;
	/// <summary>
	/// Usable track length, read from the selection track's MaxWidth or MaxHeight as the template
	/// sets them; the end thumb snaps to Maximum beyond it.
	/// </summary>
	private double _trackLength;
	private double _thumbSize;
	/// <summary>
	/// Pixels per tick, recomputed by both update methods before they use it; it stays 0 until one
	/// of them has run.
	/// </summary>
	private double _oneClickPixels;
	/// <summary>
	/// Half the thumb size: drags stop this far from the other thumb, and the update methods offset
	/// by half of it, a quarter thumb.
	/// </summary>
	private double _distanceOfThumbs;

	#endregion

	#region Dependency Properties

	/// <summary>
	/// Both values and Maximum default to 10 and Minimum to 1, so a fresh control starts with the
	/// range collapsed; callbacks fire only on actual changes, not for defaults.
	/// </summary>
	public static readonly DependencyProperty StartValueProperty
	    = DependencyProperty.Register("StartValue",
					  typeof(int),
					  typeof(RangeSlider),
					  new PropertyMetadata(10, StartValueChangedCallback));

	public static readonly DependencyProperty IsStartEnabledProperty
	    = DependencyProperty.Register("IsStartEnabled",
					  typeof(bool),
					  typeof(RangeSlider));
	
	public static readonly DependencyProperty EndValueProperty =
	    DependencyProperty.Register("EndValue",
					typeof(int),
					typeof(RangeSlider),
					new PropertyMetadata(10, EndValueChangedCallback));

	public static readonly DependencyProperty MinimumProperty =
	    DependencyProperty.Register("Minimum",
					typeof(int),
					typeof(RangeSlider),
					new PropertyMetadata(1));

	/// <summary>
	/// Maximum reuses the end-value callback so the end thumb is repositioned against the new
	/// scale.
	/// </summary>
	public static readonly DependencyProperty MaximumProperty =
	    DependencyProperty.Register("Maximum",
					typeof(int),
					typeof(RangeSlider),
					new PropertyMetadata(10, EndValueChangedCallback));

	public static readonly DependencyProperty OrientationProperty
	    = DependencyProperty.Register("Orientation",
					  typeof(Orientation),
					  typeof(RangeSlider));

	public static readonly DependencyProperty TickFrequencyProperty =
	    DependencyProperty.Register("TickFrequency",
					typeof(int),
					typeof(RangeSlider),
					new PropertyMetadata(1));

	public static readonly DependencyProperty SelectionColorBrushProperty =
	    DependencyProperty.Register("SelectionColorBrush",
					typeof(SolidColorBrush),
					typeof(RangeSlider),
					new PropertyMetadata(new SolidColorBrush(Colors.White)));



	/// <summary>
	/// Registered without callbacks, so the layout work lives in the CLR setters below and runs
	/// only on assignments through them, not through SetValue or bindings.
	/// </summary>
	public static readonly DependencyProperty ThumbMinPositionProperty
	    = DependencyProperty.Register("ThumbMinPosition",
					  typeof(double),
					  typeof(RangeSlider));

	public static readonly DependencyProperty ThumbMaxPositionProperty
	    = DependencyProperty.Register("ThumbMaxPosition",
					  typeof(double),
					  typeof(RangeSlider));

	#endregion
	#region Properties

	public int StartValue
	{
	    get { return (int)GetValue(StartValueProperty); }
	    set { SetValue(StartValueProperty, value); }
	}

	public bool IsStartEnabled
	{
	    get { return (bool)GetValue(IsStartEnabledProperty); }
	    set { SetValue(IsStartEnabledProperty, value); }
	}

	public int EndValue
	{
	    get { return (int)GetValue(EndValueProperty); }
	    set { SetValue(EndValueProperty, value); }
	}
	
	public int Minimum
	{
	    get { return (int)GetValue(MinimumProperty); }
	    set { SetValue(MinimumProperty, value); }
	}

	public int Maximum
	{
	    get { return (int)GetValue(MaximumProperty); }
	    set { SetValue(MaximumProperty, value); }
	}

	public Orientation Orientation
	{
	    get { return (Orientation)GetValue(OrientationProperty); }
	    set { SetValue(OrientationProperty, value); }
	}

	public int TickFrequency
	{
	    get { return (int)GetValue(TickFrequencyProperty); }
	    set { SetValue(TickFrequencyProperty, value); }
	}

	public SolidColorBrush SelectionColorBrush
	{
	    get { return (SolidColorBrush)GetValue(SelectionColorBrushProperty); }
	    set { SetValue(SelectionColorBrushProperty, value); }
	}



	public double ThumbMinPosition
	{
	    get { return (double)GetValue(ThumbMinPositionProperty); }
	    set {
		SetValue(ThumbMinPositionProperty, value);
		// Vertical only: moves the start thumb and the selection's bottom edge and shrinks
		// MaxHeight by the same distance, keeping the top edge fixed; bottom 20 to 50 gives
		// curValue 30 and MaxHeight drops by 30. StartValue 1 pins the bottom at 0.
		if (Orientation == Orientation.Vertical) {
		    double curValue = value - Canvas.GetBottom(_selectionTrack);
		    Canvas.SetBottom(_thMin, GetThumbPosValue(value));
		    if (StartValue == 1) {
			Canvas.SetBottom(_selectionTrack, 0);
		    } else {
			Canvas.SetBottom(_selectionTrack, value);
		    }
		    _selectionTrack.MaxHeight -= curValue;
		}
	    }
	}

	public double ThumbMaxPosition
	{
	    get { return (double)GetValue(ThumbMaxPositionProperty); }
	    set {
		SetValue(ThumbMaxPositionProperty, value);
		if (Orientation == Orientation.Horizontal) {
		    // curValue is the gap between the requested end and the selection's current far edge;
		    // adding it to MaxWidth moves that edge to value, e.g. left 0, MaxWidth 100, value 140
		    // adds 40.
		    double curValue = value - (_selectionTrack.MaxWidth + Canvas.GetLeft(_selectionTrack));
		    Canvas.SetLeft(_thMax, GetThumbPosValue(value, true));
		    _selectionTrack.MaxWidth += curValue;
		} else {
		    double curValue = value - (_selectionTrack.MaxHeight + Canvas.GetBottom(_selectionTrack));
		    Canvas.SetBottom(_thMax, GetThumbPosValue(value, true, true));
		    _selectionTrack.MaxHeight += curValue;
		}
	    }
	}

	#endregion

	#region Implemented Methods

	public override void OnApplyTemplate()
	{
	    // get all the elements using names
	    if (Orientation == Orientation.Horizontal) {
		_selectionTrack = GetTemplateChild("HorizontalBorderSelection")
		    as Border;
		_sliderBorder = GetTemplateChild("HorizontalSliderBorder")
		    as Border;
		_sliderTrack = GetTemplateChild("HorizontalSliderTrack")
		    as Border;
		_thMax = GetTemplateChild("ThumbRight") as Thumb;
		// Missing parts abort setup before measuring or hooking events, leaving the control inert;
		// the update methods' null checks then return early.
		if (_selectionTrack == null || _sliderBorder == null
		    || _thMax == null) {
		    return;
		}
	    } else {
		_selectionTrack = GetTemplateChild("VerticalBorderSelection")
		    as Border;
		_sliderBorder = GetTemplateChild("VerticalSliderBorder")
		    as Border;
		_sliderTrack = GetTemplateChild("VerticalSliderTrack")
		    as Border;
		_thMin = GetTemplateChild("ThumbBottom") as Thumb;
		_thMax = GetTemplateChild("ThumbTop") as Thumb;
		if (_selectionTrack == null || _sliderBorder == null
		    || _thMin == null || _thMax == null) {
		    return;
		}
	    }

	    // All offsets scale from the end thumb's Width, so the template must give it an explicit
	    // width.
	    _thumbSize = _thMax.Width;
	    _distanceOfThumbs = _thumbSize / 2;
	    _trackLength = Orientation == Orientation.Vertical
			   ? _selectionTrack.MaxHeight : _selectionTrack.MaxWidth;

	    InitializeSliderBorder();

	    // initialize slider track and selection track
	    InitializeTracks();
	    AddSliderEvents();
	}

	#endregion

	private void AddSliderEvents()
	{
	    // The base template hook runs here, after the parts have been measured and laid out.
	    base.OnApplyTemplate();
	    if (Orientation == Orientation.Vertical) {
		// add drag events

		_thMin.DragDelta += (sender, args) => {
		    // VerticalChange is negated because it grows downward while Canvas.Bottom grows
		    // upward.
		    double move = Orientation == Orientation.Horizontal
				  ? args.HorizontalChange : -args.VerticalChange;
		    double tmpPixels = (Orientation == Orientation.Horizontal
					? Canvas.GetLeft(_selectionTrack)
					: Canvas.GetBottom(_selectionTrack))
				       + move;
		    // Stopping half a thumb short of the end thumb keeps the thumbs apart; crossing that
		    // point collapses the range to EndValue, and within one tick of the bottom snaps to 1.
		    double maxThumbTempPosition = ThumbMaxPosition
						  - _distanceOfThumbs;
		    if (tmpPixels >= maxThumbTempPosition) {
			StartValue = EndValue;
			return;
		    }
		    if (tmpPixels <= _oneClickPixels) {
			StartValue = 1;
			return;
		    }
		    int temValue = GetTickValueFromPosition(tmpPixels);
		    StartValue = temValue;
		};
	    }

	    _thMax.DragDelta += (sender, args) => {
		double move = Orientation == Orientation.Horizontal
			      ? args.HorizontalChange : -args.VerticalChange;
		// A single delta longer than the whole track is ignored.
		if (Math.Abs(move) / _trackLength > 1) {
		    return;
		}
		double tmpPixels = (Orientation == Orientation.Horizontal
				    ? Canvas.GetLeft(_selectionTrack)
				      + _selectionTrack.MaxWidth
				    : Canvas.GetBottom(_selectionTrack)
				      + _selectionTrack.MaxHeight)
				   + move;
		double minThumbTempPosition = ThumbMinPosition
					      + _distanceOfThumbs;
		// Reaching the start thumb clamps EndValue: horizontally to one above Minimum, vertically
		// to StartValue.
		if (tmpPixels <= minThumbTempPosition) {
		    EndValue = (Orientation == Orientation.Horizontal)
			       ? Minimum + 1 : StartValue;
		    return;
		}
		// Beyond the track end snaps to Maximum; otherwise the rounded tick is capped at Maximum.
		if (tmpPixels >= _trackLength) {
		    EndValue = Maximum;
		    return;
		}
		int temValue = GetTickValueFromPosition(tmpPixels);
		EndValue = temValue > Maximum ? Maximum : temValue;
	    };
	}

	private void UpdateSelectionTrackBorderForEndValue()
	{
	    // Runs before layout too, so missing parts or EndValue 0 skip the update.
	    if (_selectionTrack == null || _thMax == null || EndValue == 0) {
		return;
	    }
	    _oneClickPixels = GetOneClickPixels();
	    // The special cases come before the proportional formula, so equal values and Maximum
	    // never go through it.
	    if (EndValue == 1 && Orientation == Orientation.Horizontal) {
		ThumbMaxPosition = 0;
		return;
	    }
	    if (EndValue == StartValue) {
		// Equal values put the end a quarter thumb above the start position.
		ThumbMaxPosition
		    = ThumbMinPosition + (_distanceOfThumbs / 2);
		return;
	    }
	    if (EndValue == Maximum) {
		ThumbMaxPosition = _trackLength;
		return;
	    }
	    // With the 19-pixel tick from the example at GetOneClickPixels, EndValue 5 gives 95
	    // horizontally; vertically a quarter thumb (5) is added.
	    double valPixels = (Orientation == Orientation.Horizontal)
			       ? EndValue * _oneClickPixels
			       : (EndValue * _oneClickPixels +
				  (_distanceOfThumbs / 2));
	    ThumbMaxPosition = valPixels;
	}

	private void UpdateSelectionTrackBorderForStartValue()
	{
	    // The start value has no visual in horizontal orientation.
	    if (Orientation == Orientation.Horizontal) {
		return;
	    }
	    if (_selectionTrack == null || _thMin == null) {
		return;
	    }
	    _oneClickPixels = GetOneClickPixels();
	    if (StartValue == 1) {
		ThumbMinPosition = 0;
		return;
	    }
	    if (StartValue == EndValue) {
		ThumbMinPosition
		    = ThumbMaxPosition - (_distanceOfThumbs / 2);
		return;
	    }
	    // Mirrors the end formula but subtracts a quarter thumb: a 21.1 tick and StartValue 3 give
	    // 63.3 - 5 = 58.3.
	    double valPixels = (StartValue * _oneClickPixels)
			       - (_distanceOfThumbs / 2);
	    ThumbMinPosition = valPixels;
	}

	private double GetOneClickPixels()
	{
	    // The track minus half a thumb is split into ticks: horizontally by the value count,
	    // vertically by the gaps between values. Track 200, thumb 20, Minimum 1, Maximum 10 give
	    // 190/10 = 19 and 190/9 ≈ 21.1.
	    return Orientation == Orientation.Horizontal
		   ? (_trackLength - _distanceOfThumbs) / (Maximum - Minimum + 1)
		   : (_trackLength - _distanceOfThumbs) / (Maximum - Minimum);
	}

	/// <summary>
	/// Subtracts half the thumb so the thumb centres on the position, e.g. 140 with a 20-pixel
	/// thumb gives 130; only the vertical end thumb is clamped to the track length first.
	/// </summary>
	private double GetThumbPosValue(double newVal, bool isMaxThumb = false, bool isVertical = false)
	{
	    //If it is maximum thumb that controls
	    if (isMaxThumb & isVertical) 
	      if(newVal > _trackLength)
		newVal = _trackLength;
	    return newVal - (_thumbSize / 2);
	}

	/// <summary>
	/// Divides by pixels per tick and rounds halves up: 47.5/19 = 2.5 gives 3, 45/19 ≈ 2.37 gives
	/// 2. The result is not clamped to Minimum.
	/// </summary>
	private int GetTickValueFromPosition(double posVal)
	{
	    double result = posVal / _oneClickPixels;
	    int n = (int)result;
	    return result - n >= 0.5 ? n + 1 : n;
	}

	private void InitializeSliderBorder()
	{
	    // Extends the outer border by half a thumb plus 3 at each end so end thumbs stay inside: a
	    // 20-pixel thumb gives offset -13 and 26 added to the length; across the axis it shifts by
	    // minus half the selection thickness.
	    double changeVal = (_thumbSize / 2) + 3;
	    double topBottomPadding = (Orientation == Orientation.Horizontal)
				      ? -_selectionTrack.Height / 2
				      : -_selectionTrack.Width / 2;

	    if (Orientation == Orientation.Horizontal) {
		Canvas.SetLeft(_sliderBorder, -changeVal);
		Canvas.SetTop(_sliderBorder, topBottomPadding);
		_sliderBorder.Width += changeVal * 2;
	    } else {
		Canvas.SetBottom(_sliderBorder, -changeVal);
		Canvas.SetLeft(_sliderBorder, topBottomPadding);
		_sliderBorder.Height += changeVal * 2;
	    }
	}

	private void InitializeTracks()
	{
	    // Both tracks start at the origin edge and are centred across the thumb: a 20-pixel thumb
	    // and 4-pixel track give 8.
	    if (Orientation == Orientation.Horizontal) {
		Canvas.SetLeft(_sliderTrack, 0);
		Canvas.SetTop(_sliderTrack, (_thumbSize - _selectionTrack.Height)
					    / 2);
		Canvas.SetLeft(_selectionTrack, 0);
		Canvas.SetTop(_selectionTrack, (_thumbSize - _selectionTrack.Height)
					       / 2);
	    } else {
		Canvas.SetBottom(_sliderTrack, 0);
		Canvas.SetLeft(_sliderTrack, (_thumbSize
					      - _selectionTrack.Width) / 2);
		Canvas.SetBottom(_selectionTrack, 0);
		Canvas.SetLeft(_selectionTrack,
			       (_thumbSize - _selectionTrack.Width) / 2);
	    }
	}

	/// <summary>
	/// Routes every StartValue change, from drags, code or bindings, into the start layout update.
	/// </summary>
	private static void StartValueChangedCallback
	    (DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	    ((RangeSlider)d).UpdateSelectionTrackBorderForStartValue();
	}

	/// <summary>
	/// Shared by EndValue and Maximum, so either change recomputes the end thumb position.
	/// </summary>
	private static void EndValueChangedCallback
	    (DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	    ((RangeSlider)d).UpdateSelectionTrackBorderForEndValue();
	}
    }
}
