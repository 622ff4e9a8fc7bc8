// Stands in for devDept Eyeshot's colour-method type (a CAD library, not served).
namespace devDept.Eyeshot.Entities
{
    /// <summary>
    /// Where an entity takes its colour from.
    /// </summary>
    public enum colorMethodType
    {
        byLayer,
        byParent,
        byEntity
    }
}
