/*
 * Loads the eyedropper cursor once, in the static constructor, from an application resource
 * stream, and exposes it read-only.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Application = System.Windows.Application;

namespace Aura.Managers.Model
{
  internal static class AuraCursors
  {
    public static Cursor Eyedropper { get; }

    static AuraCursors()
    {
      Uri uri = new Uri( "/Controls/Resources/Images/eyedropper_cursor.cur", UriKind.Relative );
      Eyedropper = new Cursor( Application.GetResourceStream( uri ).Stream );
    }
  }
}
