/*
 * Holds one inset option, whether thin walls are expanded, as a JSON-serializable memento that
 * notifies listeners when it changes. The nullable ExpandThinWalls property is the serialized
 * face: it resolves null to the SInset default and stores the result in the non-nullable
 * TrueExpandThinWalls, which Equals compares.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Settings.ValidValues;
using System.ComponentModel;

namespace Settings.Memento
{
	public class InsetSettingsMemento : IInsetSettingsMemento, INotifyPropertyChanged
	{
		[JsonIgnore]
		public bool TrueExpandThinWalls { get; private set; }

		[JsonProperty]
		public bool? ExpandThinWalls
		{
			get { return TrueExpandThinWalls; }
			set
			{
				// A null value never equals a bool, so assigning null always gets past this check,
				// stores the default and raises PropertyChanged even when the stored value stays
				// the same.
				if(TrueExpandThinWalls == value) return;
				TrueExpandThinWalls = value ?? SInset.Default.ExpandThinWalls;
				_RaisePropertyChanged();
			}
		}

		public InsetSettingsMemento()
		{
		}

		public InsetSettingsMemento(IInsetSettingsMemento iis)
		{
			ExpandThinWalls = iis.ExpandThinWalls;
		}

		[JsonConstructor, ExcludeFromCodeCoverage] // на случай если будут какие параметры задачи, всегда использовать [JsonConstructor]
		public InsetSettingsMemento(bool? expandThinWalls)
		{
			ExpandThinWalls = expandThinWalls;
		}

		public void SetDefault()
		{
			ExpandThinWalls = SInset.Default.ExpandThinWalls;
		}


		public event PropertyChangedEventHandler PropertyChanged;

		private void _RaisePropertyChanged([CallerMemberName] string name = null)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			handler?.Invoke(this, new PropertyChangedEventArgs(name));
		}



		/// <summary>
		/// Only the resolved flag is compared, so a memento built from null equals one built from
		/// the default value.
		/// </summary>
		protected bool Equals(InsetSettingsMemento other)
		{
			return TrueExpandThinWalls == other.TrueExpandThinWalls;
		}

		[ExcludeFromCodeCoverage]
		public override bool Equals(object obj)
		{
			if(ReferenceEquals(null, obj)) return false;
			if(ReferenceEquals(this, obj)) return true;
			if(obj.GetType() != this.GetType()) return false;
			return Equals((InsetSettingsMemento)obj);
		}
	}
}
