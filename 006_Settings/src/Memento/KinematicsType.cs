/*
 * Serializable enum with exactly two members, CoreXY and Cartesian, naming the motion layouts.
 */
using System;

namespace Settings.Memento
{
    [Serializable()]
    public enum KinematicsType
    {
        CoreXY,
        Cartesian
    }
}
