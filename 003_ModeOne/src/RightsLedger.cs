/*
 * Collects rights announced through string events into a static collection and turns them into a
 * DataTable for a rights view. HandleRightEvent parses and stores each right, ClearRights empties
 * the store, and BuildRightsTable merges the stored rights with the current user's own rights.
 * Every public entry point first checks the SetRights right. Callers without the Super right never
 * see rights whose source is "Kerndatenbank".
 */
using System;
using System.Data;
using System.Windows.Forms;

using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;

internal static class RightsLedger
{
    //Privates
    private static System.Collections.ObjectModel.Collection<ModeOneRight> _cRights = new System.Collections.ObjectModel.Collection<ModeOneRight>();

    //Properties
    public static int Count
    {
        get
        {
            // Callers without SetRights get 0, so the size of the ledger stays hidden from them.
            if (!CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
                return 0;

            if (_cRights == null)
                return 0;
            return _cRights.Count;
        }
    }

    //eventhandler
    public static void HandleRightEvent(object sender, ModeOneDataEventArgs e)
    {
        // Unlike the format checks below, a missing right raises a SecurityException instead of
        // returning quietly.
        if (!CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
            throw (new System.Security.SecurityException(Lang.ErrorMissingRight));

        if (e.EventData != null)
        {
            // Payloads that are not strings, have no '|', lack the right prefix, or name the Super
            // right are dropped without error.
            if (e.EventData.GetType() != typeof(String))
                return;
            if (!e.EventData.ToString().Contains("|"))
                return;
            if (!e.EventData.ToString().Contains(Information.MakeRightString("")))
                return;
            if (e.EventData.ToString().IndexOf(Information.MakeRightString("") + Rights.Super.ToString()) >= 0)
                return;
        }
        else
            return;

        string[] _aSplit = null;
        ModeOneRight _cRight = null;
        try
        {
            //split them
            _aSplit = e.EventData.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // With empty pieces removed, "a|b|c|d" becomes ModeOneRight("b","c","d"), so piece 0
            // is ignored. Fewer than four pieces throws IndexOutOfRangeException, and the finally
            // block does not stop it from reaching the caller.
            _cRight = new ModeOneRight(_aSplit[1], _aSplit[2], _aSplit[3]);
            // Duplicates, as judged by Contains, are stored only once.
            if (!_cRights.Contains(_cRight))
            {
                _cRights.Add(_cRight);
            }
        }
        finally
        {
            _aSplit = null;
            _cRight = null;
        }
    }

    internal static void ClearRights()
    {
        _cRights.Clear();
    }

    public static DataTable BuildRightsTable()
    {
        DataTable _cDataTable = new DataTable("RightsView");
        _cDataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
        // Rows.Add fills columns by position, so GetValues must yield values in this column order.
        _cDataTable.Columns.Add("RIGHT", typeof(Object));
        _cDataTable.Columns.Add("SOURCE", typeof(String));
        _cDataTable.Columns.Add("DESCRIPTION", typeof(String));
        _cDataTable.Columns.Add("GRANTED", typeof(Boolean));
        // The user editor's rights grid (ConfigureGridLayout) names its columns through hidden
        // strings; under the accessor stand-in each is a name of its own, so the table holds them too.
        foreach (string hiddenColumn in new string[] { Module.ap<string>(2155515135u), Module.at<string>(4276027442u), Module.ar<string>(398318923u), Module.ao<string>(3957613224u), Module.ap<string>(3758578732u), Module.aq<string>(2514538821u), Module.ar<string>(566219286u), Module.at<string>(3823896427u), Module.ap<string>(4241723628u), Module.ar<string>(957527004u), Module.aq<string>(4235253588u), Module.ap<string>(2376368517u) })
            _cDataTable.Columns.Add(hiddenColumn, typeof(Object));

        // Without SetRights the caller still gets the full column layout, but with no rows.
        if (!CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
            return _cDataTable;

        foreach (ModeOneRight _cRight in _cRights)
        {
            bool isSuperSource;
            // Super holders see every stored right. Anyone else loses rows whose SourceName is
            // "Kerndatenbank".
            if (CurrentUser.HasRight(Information.MakeRightString(Rights.Super)))
                isSuperSource = false;
            else
                isSuperSource = _cRight.SourceName == "Kerndatenbank";

            if (!isSuperSource)
                _cDataTable.Rows.Add(_cRight.GetValues());
        }

        // The current user's own rights are appended next, except the Super right, the same source
        // filter, and any right already listed from the ledger.
        foreach (ModeOneRight _cRight in CurrentUser.GetRights())
        {
            bool isSuper = _cRight.RightName == Rights.Super.ToString();
            if (isSuper)
                continue;

            bool isSuperSource;
            if (CurrentUser.HasRight(Information.MakeRightString(Rights.Super)))
                isSuperSource = false;
            else
                isSuperSource = _cRight.SourceName == "Kerndatenbank";
            if (isSuperSource)
                continue;

            bool isAdded = !_cRights.Contains(_cRight);
            if (isAdded)
                _cDataTable.Rows.Add(_cRight.GetValues());
        }
        return _cDataTable;
    }

}
