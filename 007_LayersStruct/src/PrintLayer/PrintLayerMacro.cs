/*
 * Holds one macro layer: its index, height, Z level and the print layers it groups, all set once
 * by the constructor since the setters are protected. The micrometre views convert on every read.
 */
using System.Collections.Generic;

namespace LayersStruct.PrintLayer
{
	public class PrintLayerMacro
	{
		#region FIELDS

		#region VARIABLES

		int _index;
		double _zLevel;
		double _height;
		List<IPrintLayer> _printLayers;

		#endregion

		#endregion

		#region GETTERS / SETTERS

		public int Index {
			get {
				return _index;
			}
			protected set {
				_index = value;
			}
		}

		public double ZLevel {
			get {
				return _zLevel;
			}
			protected set {
				_zLevel = value;
			}
		}

		/// <summary>
		/// Multiplies by 1000 and truncates toward zero, so 1.5 gives 1500 and 0.0004 gives 0;
		/// HeightUM works the same way.
		/// </summary>
		public long ZLevelUM => (long)(ZLevel * 1000.0);

		public double Height {
			get {
				return _height;
			}
			protected set {
				_height = value;
			}
		}

		public long HeightUM => (long)(Height * 1000.0);

		public List<IPrintLayer> PrintLayers {
			get {
				return _printLayers;
			}
			protected set {
				_printLayers = value;
			}
		}

		#endregion

		#region METHODS: PUBLIC

		public PrintLayerMacro( int layerIndex,
								double height,
								double zLevel,
								List<IPrintLayer> printLayers)
		{
			Index = layerIndex;
			Height = height;
			ZLevel = zLevel;
			PrintLayers = printLayers;
		}

		#endregion
	}
}
