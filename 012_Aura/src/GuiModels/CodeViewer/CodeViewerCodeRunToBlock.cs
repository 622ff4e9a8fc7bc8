/*
 * Holds the code viewer's run-to-block position (row, id, layer, current and total steps) and
 * reports changes to the view. Every setter ignores an equal value, so a no-op assignment raises
 * nothing. CurrentStep saves the value it replaces in PreviousStep and also raises
 * CurrentStepPropertyChanged, while PreviousStep raises no event.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Aura.GuiModels.CodeViewer
{
  /// <summary>
  /// This is the model, which handles the link between the view and the Aura-Engine.
  /// The changed properties are transported to the visualizer (WPF View) and update it.
  /// OnPropertyChanged is needed to set the correct property value in the GUI.
  /// </summary>
  public class CodeViewerCodeRunToBlock : INotifyPropertyChanged
  {
    private int _id;
    private int _currentStep;
    private int _previousStep;
    private int _rowIndex;
    private int _layerIndex;
    private int _totalSteps;

    public int RowIndex
    {
      get { return _rowIndex; }
      set
      {
        if (value == _rowIndex)
          return;
        _rowIndex = value;
        OnPropertyChanged();
      }
    }

    public int Id
    {
      get { return _id; }
      set
      {
        if (value == _id)
          return;
        _id = value;
        OnPropertyChanged();
      }
    }
    public int TotalSteps
    {
      get { return _totalSteps; }
      set
      {
        if (value == _totalSteps)
          return;
        _totalSteps = value;
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// Raises no notification; it is updated as a side effect of CurrentStep.
    /// </summary>
    public int PreviousStep
    {
      get { return _previousStep; }
      set
      {
        if (value == _previousStep)
          return;
        _previousStep = value;
      }
    }
    public int CurrentStep
    {
      get { return _currentStep; }
      set
      {
        if (value == _currentStep)
          return;
        // The old value is captured before being overwritten; going from 5 to 7 leaves
        // PreviousStep at 5.
        var oldValue = _currentStep;
        _currentStep = value;
        PreviousStep = oldValue;

        OnCurrentStepPropertyChanged();
      }
    }
    public int LayerIndex
    {
      get { return _layerIndex; }
      set
      {
        if (value == _layerIndex)
          return;
        _layerIndex = value;
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// Plain auto-properties; changing them raises no event.
    /// </summary>
    public Type BlockType { get; set; }
    public string PartCode { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;
    public event PropertyChangedEventHandler CurrentStepPropertyChanged;

    private void OnPropertyChanged([CallerMemberName]string caller = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }

    /// <summary>
    /// CallerMemberName resolves to "CurrentStep" here, so both events carry that name.
    /// PropertyChanged fires first, then CurrentStepPropertyChanged.
    /// </summary>
    private void OnCurrentStepPropertyChanged([CallerMemberName]string caller = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
      CurrentStepPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }
  }
}
