/*
 * Carries the OIDs that link one SQL query to its chart and block and to the variables that
 * receive its flag, number and string results, along with the block's SqlMiscStore. All fields
 * except GUID are readonly and fixed by whichever constructor is used.
 */
using System;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.DataAccessLayer
{
    public class QueryInfo
    {
        public readonly COID ChartOID;
        public readonly COID BlockOID;
        public readonly COID QueryOID;
        public readonly COID FlagOID;
        public readonly COID NumberOID;
        public readonly COID StringOID;

        public string GUID;
        public readonly SqlMiscStore MiscStore;

        /// <summary>
        /// ChartOID and BlockOID stay null here, while the other four OIDs get empty COIDs.
        /// </summary>
        public QueryInfo()
        { 
            QueryOID = new COID();
            FlagOID = new COID();
            NumberOID = new COID();
            StringOID = new COID();
            MiscStore = new SqlMiscStore();
        }

        /// <summary>
        /// ChartOID and BlockOID stay null with this constructor too.
        /// </summary>
        public QueryInfo(COID queryOID, COID retFlagOID, COID retNumOID, COID retStrOID)
        {
            QueryOID = queryOID;
            FlagOID = retFlagOID;
            NumberOID = retNumOID;
            StringOID = retStrOID;
            MiscStore = new SqlMiscStore();
        }

        public QueryInfo(COID fcOID, COID blockOID, COID queryOID, COID retFlagOID, COID retNumOID, COID retStrOID)
        {
            ChartOID = fcOID;
            BlockOID = blockOID;
            QueryOID = queryOID;
            FlagOID = retFlagOID;
            NumberOID = retNumOID;
            StringOID = retStrOID;
            MiscStore = new SqlMiscStore();
        }
        /// <summary>
        /// QueryOID is derived from blockOID's ChartID and Index, so blockOID is required here.
        /// </summary>
        public QueryInfo(COID chartOID, COID blockOID, COID retFlagOID, COID retNumOID, COID retStrOID, SqlMiscStore miscstore)
        {
            ChartOID = chartOID;
            BlockOID = blockOID;
            FlagOID = retFlagOID;
            NumberOID = retNumOID;
            StringOID = retStrOID;
            MiscStore = miscstore;
            // Create a query oid from the block id and the position it was added to it
            QueryOID = new COID(ObjectType.DataItem, 87, 87, 0, blockOID.ChartID, blockOID.Index);
        }

        public override string ToString()
        {
            // If GUID is unset, only a trailing space follows the QueryOID.
            return string.Format("{0} {1}", QueryOID, GUID);
        }
    } // end of Class QueryInfo
} // End of LANTALOR.Net.DataAccessLayer Namespace
