/*
 * Pairs a fixed old name with a settable new name, recomputing a case-insensitive "names differ"
 * flag whenever the new name changes.
 */
using System;

class RenameRecord {
    private string _NewName;
    
    public string OldName { get; }

    public string NewName { 
        get => _NewName;
        set {
            if(_NewName == value) return;
            _NewName = value;
            // For example, "Form1" renamed to "FORM1" leaves this false.
            NamesDifferent = string.Compare(OldName, _NewName, StringComparison.OrdinalIgnoreCase) != 0;
        }
    }

    public bool NamesDifferent { get; private set; }

    /// <summary>
    /// Assigns the backing field directly, bypassing the setter, so NamesDifferent stays false.
    /// </summary>
    public RenameRecord(string name) {
        OldName = name;
        _NewName = name;
    }
    
    public RenameRecord(string oldName, string newName) {
        OldName = oldName;
        NewName = newName;
    }
}
