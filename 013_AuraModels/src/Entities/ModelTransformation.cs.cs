namespace Aura.Models.Entities {
    /// <summary>
    /// Each flag marks one axis to mirror across; all three default to false, meaning no mirroring,
    /// and several may be true together.
    /// </summary>
    public class Mirror {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Mirror"/> is X.
        /// </summary>
        /// <value><c>true</c> if X; otherwise, <c>false</c>.</value>
        public bool X { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Mirror"/> is Y.
        /// </summary>
        /// <value><c>true</c> if Y; otherwise, <c>false</c>.</value>
        public bool Y { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Mirror"/> is Z.
        /// </summary>
        /// <value><c>true</c> if Z; otherwise, <c>false</c>.</value>
        public bool Z { get; set; }

        #endregion
    }

    /// <summary>
    /// Groups the per-model placement values; none of the reference properties are initialised
    /// here, so each is null until assigned and readers must allow for that.
    /// </summary>
    public class ModelTransformation {

        #region Properties

        /// <summary>
        /// Gets or sets the mirroring.
        /// </summary>
        /// <value>The mirroring.</value>
        public Mirror Mirror { get; set; }

        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        public Rotation Rotation { get; set; }

        /// <summary>
        /// Gets or sets the scale.
        /// </summary>
        /// <value>The scale.</value>
        public Point3D Scale { get; set; }

        /// <summary>
        /// Gets or sets the translation.
        /// </summary>
        /// <value>The translation.</value>
        public Point3D Translation { get; set; }

        #endregion
    }
}
