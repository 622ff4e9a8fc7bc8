using System.Collections.Generic;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;
using SettingsDB.Models;
using Slicer;

namespace EntityFiller.Mask
{
    /// <summary>
    /// Area mask on a layer. A mask can be clipped to the layer region and trimmed against other
    /// masks by priority.
    /// </summary>
    public abstract class BaseMask
    {
        public LayerEntity LayerEntity { get; }

        /// <summary>
        /// Более высокий приоритет препятствия рисуем в обязательном порядке.
        /// Если маска с более высоким приоритетом обнаружит препятствие у маски с более низким приоритетом,
        /// она "срезает" пропечатанную маску с более низким приоритетом
        /// </summary>
        public int Priority { get; }

        /// <summary>
        /// Областьть маски
        /// </summary>
        public List<List<List<IntPoint>>> AllArea { get; private set; }
        public SessionSet SessionSet { get; private set; }

        public BaseMask(
            int priority,
            List<List<List<IntPoint>>> allArea,
            SessionSet sessionSet,
            LayerEntity layerEntity)
        {
            LayerEntity = layerEntity;
            AllArea = allArea;
            Priority = priority;
            SessionSet = sessionSet;
        }

        /// <summary>
        /// Ограничить по выделенной под наполнение области слоя
        /// </summary>
        public void TrimByLayerArea(List<List<List<IntPoint>>> layerAllArea)
        {
            // Replaces the area with a new result, so any earlier reference to the old list is not
            // updated.
            AllArea = AllArea.Intersect(layerAllArea);
        }

        /// <summary>
        /// Отсечь маску по выделенной
        /// </summary>
        public virtual void TrimByOtherMask(BaseMask otherMask)
        {
            // Only one of the two masks is cut. On equal priorities the other mask loses the
            // overlap, so the order of calls decides who wins the tie.
            if (otherMask.Priority < Priority)
            {
                // 10 is passed on to the Difference helper in both branches and must be kept the
                // same in each.
                AllArea = AllArea.Difference(otherMask.AllArea, 10, true, false);
                return;
            }

            otherMask.AllArea = otherMask.AllArea.Difference(AllArea, 10, true, false);
        }
    }
}
