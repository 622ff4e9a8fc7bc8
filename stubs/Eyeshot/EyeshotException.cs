// Stands in for devDept Eyeshot's exception type (a CAD library, not served).
using System;

namespace devDept.Eyeshot
{
    public class EyeshotException : Exception
    {
        public EyeshotException(string message) : base(message)
        {
        }
    }
}
