/*
 * Decides whether a client has PST access: it collects the function blocks of the catalogues named
 * Nv_I, Nv_B or Nv_F whose namespace starts with the PST function-block prefix, keeps those owned
 * by the given client, and reads each one's settings table for the _settingXcp_Access entry. It
 * returns true as soon as one block's value converts to true. RefreshInfo calls it once per client
 * and passes the result on to the template export.
 */
using NORREFEN.Helper;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace NORREFEN.SelraTor.Designer
{
    using Convert = System.Convert;
    public partial class SelraTorFunctionBlockCatalogueWizard
    {
        private bool CheckPST(SelraTorClient xClient)
        {
            try
            {
                List<SelraTorFunctionBlock> dst = null;

                if (Elements == null)
                {
                    return false;
                }

                // A catalogue qualifies only if its name equals one of the three resource names
                // exactly and its namespace has the PST prefix. Both conditions must hold.
                List<SelraTorFunctionBlockCatalogue> Catalogues = Elements.ElementFunctionBlockCatalogues.ToList().FindAll((x) => ((x.Name.Equals(ResourceStrings.Nv_I))
                                                                                                                               || (x.Name.Equals(ResourceStrings.Nv_B))
                                                                                                                               || (x.Name.Equals(ResourceStrings.Nv_F)))
                                                                                                                               && (x.Namespace.StartsWith(SelraTorPBXConstants.NameSpace_PST_FunctionBlock)));
                if (Catalogues.Count == 0)
                {
                    return false;
                }

                // The first catalogue creates the list and each later one appends to it, so blocks
                // from all qualifying catalogues end up in one list.
                foreach (SelraTorFunctionBlockCatalogue src in Catalogues)
                {
                    if (dst == null)
                    {
                        dst = Elements.GetFunctionBlocksByCatalogues(src).ToList();
                    }
                    else
                    {
                        dst.AddRange(Elements.GetFunctionBlocksByCatalogues(src));
                    }
                }
                if (dst == null)
                {
                    return false;
                }

                // Blocks are kept when their Client compares equal to the given client with ==, so
                // blocks of other clients are never inspected.
                var query = dst.Where(x => (x.Client == xClient));

                bool blnPSTExists = false;

                foreach (SelraTorFunctionBlock xElement in query)
                {
                    DataTable xTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(xElement);

                    try
                    {
                        // Rows are matched on Name without regard to case. If several rows match,
                        // the last one in the table sets the flag.
                        foreach (DataRow xDataRow in xTable.Rows)
                        {
                            if (string.Compare((string)xDataRow["Name"], ResourceStrings._settingXcp_Access, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                continue;
                            }
                            // Convert.ToBoolean accepts "True" or "False" in any case. Any other
                            // text throws, and the catch below passes the exception up to the
                            // caller.
                            blnPSTExists = Convert.ToBoolean(xDataRow["Value"].ToString());
                        }
                    }
                    finally
                    {
                        // Each block gets its own settings table, and that table is disposed
                        // before the next block is read.
                        if (xTable != null)
                        {
                            xTable.Dispose();
                        }
                    }

                    // Stopping at the first true result means a later block whose value is false
                    // cannot clear the flag.
                    if (blnPSTExists)
                    {
                        break;
                    }
                }

                return blnPSTExists;
            }
            catch (Exception x)
            {
                throw x;
            }
        }
    }
}
