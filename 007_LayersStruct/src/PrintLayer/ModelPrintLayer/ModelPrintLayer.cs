using Aura.Engine.Util;

using LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;

using System;
using System.Collections.Generic;
using System.Linq;

namespace LayersStruct.PrintLayer.ModelPrintLayer
{
	public sealed class ModelPrintLayer : IModelPrintLayer
	{
		#region FIELDS
		List<IPrintIsland> _islands;

		int _absoluteZUM;
		#endregion

		#region PROPERTIES
		public List<IPrintIsland> Islands {
			get {
				return _islands;
			}
			set {
				_islands = value;
			}
		}

		public int AbsoluteZUM {
			get {
				return _absoluteZUM;
			}
			private set {
				_absoluteZUM = value;
			}
		}
		#endregion

		#region METHODS
		/// <summary>
		/// Checks if current layer is empty (has no non-empty islands)
		/// </summary>
		public Boolean IsEmpty() {
			// A null or empty island list counts as an empty layer.
			if (!Islands.TrueAny())
				return true;

			// Islands may exist yet all be empty, which still makes the layer empty.
			return Islands.Count(p => !p.IsEmpty()) == 0;
		}

		/// <summary>
		/// Check if Islands has Reinforced insets
		/// </summary>
		/// <returns>returns true if there is a Reinforced Island</returns>
		public Boolean HasReinforcedInsets() {
			// No islands means nothing reinforced, and the count is skipped.
			if (!Islands.TrueAny())
				return false;
			return Islands.Count(p => p.HasReinforcedInsets()) > 0;
		}

		/// <summary>
		/// Check if Islands has Reinforced infills
		/// </summary>
		/// <returns>returns true if there is a Reinforced Island</returns>
		public Boolean HasReinforcedInfills() {
			if (!Islands.TrueAny())
				return false;
			return Islands.Count(p => p.HasReinforcedInfills()) > 0;
		}

		/// <summary>
		/// Initializes a new instance of the ModelPrintLayer class
		/// </summary>
		public ModelPrintLayer(int absoluteZUM) {
			Islands = new List<IPrintIsland>();
			AbsoluteZUM = absoluteZUM;
		}
		#endregion
	}
}
