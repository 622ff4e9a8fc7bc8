/*
 * Stores an entity's bead dimensions, with separate values for the first layer. The values are
 * read-only after construction, and the parameterless constructor leaves all four at zero.
 */
namespace Aura.Models.Entities.PrintData
{
    public class EntityTypeSize
    {
        public virtual double FirstLayerHeight => _firstLayerHeight;

        public virtual double FirstLayerWidth => _firstLayerWidth;

        public virtual double Height => _height;

        public virtual double Width => _width;

        private readonly double _firstLayerHeight;

        private readonly double _firstLayerWidth;

        private readonly double _height;

        private readonly double _width;

        public EntityTypeSize()
        {
        }

        /// <summary>
        /// Parameters come in the order first-layer height, first-layer width, height, width. The
        /// assignment order in the body does not matter.
        /// </summary>
        public EntityTypeSize(double firstLayerHeight, double firstLayerWidth, double height, double width)
        {
            _firstLayerHeight = firstLayerHeight;
            _firstLayerWidth = firstLayerWidth;
            _width = width;
            _height = height;
        }
    }
}
