/*
 * Splits a sequence of layer entities into consecutive groups, each ending at an entity the
 * selector accepts.
 */
using System;
using System.Collections.Generic;

namespace EntityFiller
{
    public static class LayerEntityExtension
    {
        public static List<List<T>> GetMacroGroups<T>(
            this IEnumerable<T> mls,
            Func<T, bool> selector) where T : class, ILayerEntity
        {
            List<List<T>> macroGroups = new List<List<T>>();
            List<T> macroEntities = new List<T>();
            foreach (T ml in mls)
            {
                macroEntities.Add(ml);
                // The accepted entity closes its group, so A,B,C,D with B and D accepted gives
                // [A,B],[C,D].
                if (selector(ml))
                {
                    macroGroups.Add(macroEntities);
                    macroEntities = new List<T>();
                }
            }

            // Leftover entities after the last accepted one throw, so input must end on an
            // accepted entity. Empty input returns an empty list.
            if (macroEntities.Count > 0)
            {
                throw new Exception();
            }

            return macroGroups;
        }
    }
}
