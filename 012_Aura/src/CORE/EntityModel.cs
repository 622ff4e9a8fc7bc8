/*
 * Wraps an Eyeshot entity with a name, color, model type, layer and accumulated rotation, and
 * raises PropertyChanged when Name or Color changes. The mesh round-trips as text:
 * ConvertEntityToString writes it as STL, gzips it and Base64-encodes it, and the string
 * constructor reverses those steps through ConvertStringToEntity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using Aura.Managers;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;

namespace Aura.CORE
{
	public class EntityModel : INotifyPropertyChanged, ICloneable
	{
		public EntityModel(Entity entity, string name, Aura.Models.Enums.ModelType modelType, Layer entityLayer, Aura.Models.Entities.ModelTransformation startTransformation = null)
		{
			this.Entity = AuraViewportManager.GetMesh(entity);
			this.Name = name;
			this.ModelType = modelType;
			this._entityLayer = entityLayer;
			this.InitRotationData = new Transformation(new Point3D(0.0, 0.0, 0.0), Vector3D.AxisX, Vector3D.AxisY, Vector3D.AxisZ);
			this.StartTransformation = startTransformation;
		}
		/// <summary>
		/// Rebuilds a model from a string made by ConvertEntityToString. modelType must name a
		/// ModelType member or Enum.Parse throws, and the decoded entity must be a Mesh for the
		/// cast below. StartTransformation stays null here.
		/// </summary>
		public EntityModel(string model, string name, string modelType, Layer entityLayer)
		{
			this.Entity = this.ConvertStringToEntity(model);
			((Mesh)this.Entity).SmoothingAngle = 0.4363323129985824;
			this.ModelType = (Aura.Models.Enums.ModelType)Enum.Parse(typeof(Aura.Models.Enums.ModelType), modelType);
			this.Name = name;
			this._entityLayer = entityLayer;
			this.InitRotationData = new Transformation(new Point3D(0.0, 0.0, 0.0), Vector3D.AxisX, Vector3D.AxisY, Vector3D.AxisZ);
		}
		public Entity Entity { get; private set; }
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
				this.OnPropertyChanged("Name");
			}
		}
		public Color Color
		{
			get
			{
				return this._color;
			}
			set
			{
				this._color = value;
				this.OnPropertyChanged("Color");
			}
		}
		public Aura.Models.Entities.ModelTransformation StartTransformation { get; }
		public Aura.Models.Enums.ModelType ModelType { get; private set; }
		public Transformation InitRotationData { get; private set; }
		public void UpdateInitRotationData(Transformation rotationData)
		{
			// Left-multiplies the new rotation onto the stored one, so InitRotationData holds the
			// product of every rotation passed in, with the newest on the left.
			this.InitRotationData = rotationData * this.InitRotationData;
		}
		public string ConvertEntityToString()
		{
			// Works on a clone, so forcing visibility for the export leaves the live entity
			// unchanged.
			Entity e = (Entity)this.Entity.Clone();
			string base64String;
			using (MemoryStream ms = new MemoryStream())
			{
				using (MemoryStream stl = new MemoryStream())
				{
					if (!e.Visible)
					{
						e.Visible = true;
						e.UpdateBoundingBox(new TraversalParams(null));
					}
					new WriteSTL(new WriteParams(new List<Entity> { e }, new LayerKeyedCollection(this._entityLayer), null, false), stl, false).DoWork();
					// The GZip stream leaves ms open, so closing it writes the compressed trailer
					// and ms can still be read by ToArray.
					using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
					{
						stl.Seek(0L, SeekOrigin.Begin);
						stl.WriteTo(zip);
						zip.Flush();
						zip.Close();
						base64String = Convert.ToBase64String(ms.ToArray());
					}
				}
			}
			return base64String;
		}
		private Entity ConvertStringToEntity(string model)
		{
			Entity entity;
			using (MemoryStream stl = new MemoryStream())
			{
				byte[] compressedBytes = Convert.FromBase64String(model);
				using (MemoryStream inStream = new MemoryStream(compressedBytes))
				{
					using (GZipStream zip = new GZipStream(inStream, CompressionMode.Decompress, true))
					{
						zip.CopyTo(stl);
						zip.Flush();
						zip.Close();
						stl.Seek(0L, SeekOrigin.Begin);
						ReadSTL readerSTL = new ReadSTL(stl);
						readerSTL.DoWork();
						// Only the first entity the STL reader returns is kept, and an empty
						// result makes this index throw.
						entity = readerSTL.Entities[0];
					}
				}
			}
			return entity;
		}
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged([CallerMemberName] string caller = null)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(caller));
			}
		}
		/// <summary>
		/// Copies the mesh, regenerates it with 0.1 and refreshes its bounding box, then builds a
		/// new model through the first constructor. As a result Color stays at its default,
		/// rotation data resets to identity and StartTransformation is null.
		/// </summary>
		public object Clone()
		{
			Entity clone = this.Entity.Clone() as Entity;
			clone.Regen(0.1);
			clone.UpdateBoundingBox(new TraversalParams(null));
			return new EntityModel(clone, (string)this.Name.Clone(), this.ModelType, this._entityLayer, null);
		}
		/// <summary>
		/// Two models are equal when they are the same instance, or the same exact type with equal
		/// Entity, Name, Color and ModelType. Rotation data and layer are not compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			EntityModel otherUEntity = obj as EntityModel;
			return obj != null && (ReferenceEquals(this, obj) || (obj.GetType() == base.GetType() && this.Entity.Equals(otherUEntity.Entity) && this.Name.Equals(otherUEntity.Name) && this.Color.Equals(otherUEntity.Color) && this.ModelType == otherUEntity.ModelType));
		}
		private string _name;
		private Color _color;
		private readonly Layer _entityLayer;
	}
}
