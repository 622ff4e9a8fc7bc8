/*
 * Holds a keyboard shortcut as a key plus modifier flags, and raises PropertyChanged only when a
 * setter actually changes a value. ToString renders the combination through the WPF key and
 * modifier converters, and Equals compares both parts, so two separately built gestures with the
 * same key and modifiers count as equal.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Aura.Managers;

/// <summary>
/// Represents a key + modifiers gesture.
/// </summary>
[System.Configuration.SettingsSerializeAs(System.Configuration.SettingsSerializeAs.Xml)]
public class Gesture : INotifyPropertyChanged
{
    private Key _key;
    private ModifierKeys _modifierKeys;

    public Key Key
    {
        get => _key;
        set
        {
            // Returning early on an unchanged value skips both the store and the change
            // notification, so listeners see no redundant events.
            if (_key == value) return;
            _key = value;
            OnPropertyChanged();
        }
    }

    public ModifierKeys ModifierKeys
    {
        get => _modifierKeys;
        set
        {
            if (_modifierKeys == value) return;
            _modifierKeys = value;
            OnPropertyChanged();
        }
    }

    public Gesture(Key key, ModifierKeys modifierKeys)
    {
        _key = key;
        _modifierKeys = modifierKeys;
    }

    public Gesture()
    {
        _key = Key.None;
        _modifierKeys = ModifierKeys.None;
    }

    public override string ToString()
    {
        // An unset gesture renders as an empty string; otherwise only the parts present are shown,
        // modifiers first, e.g. Control with Key.S gives the modifier text, " + ", then the key
        // text.
        if (Key == Key.None && ModifierKeys == ModifierKeys.None)
            return "";
        if (Key == Key.None)
            return new ModifierKeysConverter().ConvertToString(ModifierKeys);
        if (ModifierKeys == ModifierKeys.None)
            return new KeyConverter().ConvertToString(Key);
        return new ModifierKeysConverter().ConvertToString(ModifierKeys)
               + " + "
               + new KeyConverter().ConvertToString(Key);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (obj is Gesture g && g.Key == Key && g.ModifierKeys == ModifierKeys)
            return true;
        return false;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills caller with the calling property's name, so the Key setter raises the
    /// event for "Key" without passing it explicitly.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string caller = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }
}
