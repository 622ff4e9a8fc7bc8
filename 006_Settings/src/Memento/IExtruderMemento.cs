namespace Settings.Memento
{
    /// <summary>
    /// Marks the extruder mementos of a printer, plastic (IExtruderPMemento) and plastic-fiber
    /// (IExtruderPFMemento); their members are declared by those two.
    /// </summary>
    public interface IExtruderMemento
    {
    }
}
