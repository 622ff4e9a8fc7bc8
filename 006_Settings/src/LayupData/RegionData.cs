using Newtonsoft.Json;
using Settings.Memento;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Settings.LayupData
{
	/// <summary>
	/// A region has an amount of layup to work on, from one point in Z for another point in Z.
	/// </summary>
	public sealed class RegionData : IRegionData, INotifyPropertyChanged
	{
		/// <summary>
		/// Stored rounded to 3 decimals (whole microns), so a value set as 1.23456 reads back as
		/// 1.235 and two regions set from nearby doubles compare equal.
		/// </summary>
		private double _startHeightMM;

		/// <summary>
		/// Starting Height of the region in MM - position in Z to start doing work
		/// </summary>
		[JsonProperty]
		public double StartHeightMM { get { return _startHeightMM; } set { _startHeightMM = Math.Round(value, 3); NotifyPropertyChanged(); } }

		/// <summary>
		/// StartRange in UM, based on Start Height
		/// </summary>
		[JsonIgnore]
		public int StartHeightUM => (int)(StartHeightMM * 1000);

		/// <summary>
		/// Returns true if the given object is a RegionData and is equal to us
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// The cast yields null for any other type, which the typed overload turns into false.
			if (obj == null) { return false; }
			return Equals(obj as RegionData);
		}

		/// <summary>
		/// Compare separately all properties for two RegionData objects. Where is the same returns true.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool Equals(RegionData obj)
		{
			if (obj == null) { return false; }

			// Exact double comparison is workable because both setters round to 3 decimals before
			// storing.
			if (StartHeightMM != obj.StartHeightMM) { return false; }
			if (EndHeightMM != obj.EndHeightMM) { return false; }
			// LayupRule is dereferenced here, so this throws if it was set to null; the default
			// constructor always supplies one.
			if (!LayupRule.Equals(obj.LayupRule)) { return false; }
			// A null Priority differs from 0 here, even though TruePriority treats them the same.
			if (Priority != obj.Priority) { return false; }

			return true;
		}

		/// <summary>
		/// Rounded to 3 decimals like the start height, keeping HeightUM an exact micron count in
		/// most cases.
		/// </summary>
		private double _endHeightMM;

		/// <summary>
		/// End Height of the region in MM - position in Z to end doing work
		/// </summary>
		[JsonProperty]
		public double EndHeightMM { get { return _endHeightMM; } set { _endHeightMM = Math.Round(value, 3); NotifyPropertyChanged(); } }

		/// <summary>
		/// EndRange in UM, based on End Height
		/// </summary>
		[JsonIgnore]
		public int EndHeightUM => (int)(EndHeightMM * 1000);

		private ILayupRule _layupRule;

		/// <summary>
		/// Layup Rule, set of rules on how the work should be done. Can't be null.
		/// </summary>
		[JsonProperty]
		public ILayupRule LayupRule { get { return _layupRule; } set { _layupRule = value; NotifyPropertyChanged(); } }

		/// <summary>
		/// Non-nullable TruePriority.
		/// </summary>
		[JsonIgnore]
		public int TruePriority => Priority ?? 0;

		/// <summary>
		/// Null means no priority was given; readers wanting a number use TruePriority, which maps
		/// null to 0.
		/// </summary>
		private int? _priority;

		/// <summary>
		/// Nullable Priority
		/// </summary>
		[JsonProperty]
		public int? Priority { get { return _priority; } set { _priority = value; NotifyPropertyChanged(); } }

		/// <summary>
		/// Returns EndHeight minus StartHeight, rounded to 6 digits
		/// </summary>
		[JsonIgnore]
		public double HeightMM => Math.Round(EndHeightMM - StartHeightMM, 6);

		/// <summary>
		/// Height in UM, based on EndHeightUM minus StartHeightUM
		/// </summary>
		[JsonIgnore]
		public int HeightUM => EndHeightUM - StartHeightUM;

		/// <summary>
		/// Creates an instance and sets LayupRule to a new empty LayupRule
		/// </summary>
		public RegionData()
		{
			// Starts with an empty rule so Equals and consumers never meet a null LayupRule on a
			// fresh instance.
			LayupRule = new LayupRule();
		}

		/// <summary>
		/// Creates a copy of the original
		/// </summary>
		/// <param name="regionData"></param>
		[ExcludeFromCodeCoverage]
		public RegionData(IRegionData regionData)
		{
			// Each assignment goes through the setters, so heights are re-rounded and
			// PropertyChanged fires, though no handler can be attached yet.
			Priority = regionData.Priority;
			StartHeightMM = regionData.StartHeightMM;
			EndHeightMM = regionData.EndHeightMM;
			// The rule is copied rather than shared, so editing the clone's rule leaves the
			// original untouched.
			LayupRule = new LayupRule(regionData.LayupRule);
		}

		/// <summary>
		/// Deep clone for the object
		/// </summary>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		public IRegionData Clone() { return new RegionData(this); }

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged([CallerMemberName] string p = null)
		{
			// Skips raising when nobody has subscribed, since invoking a null delegate would
			// throw.
			if (PropertyChanged == null) return;
			PropertyChanged(this, new PropertyChangedEventArgs(p));
		}
	}
}
