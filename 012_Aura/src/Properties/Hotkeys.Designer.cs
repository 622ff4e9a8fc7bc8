namespace Aura.Properties {
    // The stored hotkeys, one gesture per command, written like the other settings classes. Each
    // default is a gesture with a modifier or a function key, and no two are the same.
    internal sealed partial class Hotkeys : global::System.Configuration.ApplicationSettingsBase {
        private static Hotkeys defaultInstance = ((Hotkeys)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Hotkeys())));

        public static Hotkeys Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>S</Key>\r\n  <ModifierKeys>Alt</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture ResizeModelGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["ResizeModelGesture"]));
            }
            set {
                this["ResizeModelGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture CloneModelGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["CloneModelGesture"]));
            }
            set {
                this["CloneModelGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>M</Key>\r\n  <ModifierKeys>Alt</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture ShiftModelGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["ShiftModelGesture"]));
            }
            set {
                this["ShiftModelGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>R</Key>\r\n  <ModifierKeys>Alt</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture RotateModelGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["RotateModelGesture"]));
            }
            set {
                this["RotateModelGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>L</Key>\r\n  <ModifierKeys>Alt</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture SetLayersGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["SetLayersGesture"]));
            }
            set {
                this["SetLayersGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>F5</Key>\r\n  <ModifierKeys>None</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture GenerateGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["GenerateGesture"]));
            }
            set {
                this["GenerateGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>E</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture SaveCodeToFileGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["SaveCodeToFileGesture"]));
            }
            set {
                this["SaveCodeToFileGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>Q</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture ExitGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["ExitGesture"]));
            }
            set {
                this["ExitGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>A</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture SelectAllModelsGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["SelectAllModelsGesture"]));
            }
            set {
                this["SelectAllModelsGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>I</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture OpenModelGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["OpenModelGesture"]));
            }
            set {
                this["OpenModelGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>G</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture OpenGCodeGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["OpenGCodeGesture"]));
            }
            set {
                this["OpenGCodeGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>N</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture NewProjectGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["NewProjectGesture"]));
            }
            set {
                this["NewProjectGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>S</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture SaveProjectGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["SaveProjectGesture"]));
            }
            set {
                this["SaveProjectGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>O</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture OpenProjectGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["OpenProjectGesture"]));
            }
            set {
                this["OpenProjectGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D2</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture PlasticsGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["PlasticsGesture"]));
            }
            set {
                this["PlasticsGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D3</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture FibersGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["FibersGesture"]));
            }
            set {
                this["FibersGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D4</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture PrintersGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["PrintersGesture"]));
            }
            set {
                this["PrintersGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D5</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture ProfilesGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["ProfilesGesture"]));
            }
            set {
                this["ProfilesGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D6</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture SlicingGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["SlicingGesture"]));
            }
            set {
                this["SlicingGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D7</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture SupportGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["SupportGesture"]));
            }
            set {
                this["SupportGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>D1</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture ModelsGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["ModelsGesture"]));
            }
            set {
                this["ModelsGesture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Gesture xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <Key>Delete</Key>\r\n  <ModifierKeys>Control</ModifierKeys>\r\n</Gesture>")]
        public global::Aura.Managers.Gesture RemoveModelGesture {
            get {
                return ((global::Aura.Managers.Gesture)(this["RemoveModelGesture"]));
            }
            set {
                this["RemoveModelGesture"] = value;
            }
        }
    }
}
