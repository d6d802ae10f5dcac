/*
 * Holds offset ranges per data item type, plus four flags: yes-to-all and no-to-all for
 * references, and whether foreign keys and events are offset. COffsetInfo is a dictionary from
 * base data item type to its COffset. It gets one entry for each offsetable base type in the data
 * works' type definitions, and all four flags start false.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;
namespace LANTALOR.Net.DataWorks
{
    /// <summary>
    /// Summary description for COffset.
    /// </summary>
    public class COffset
    {
        public COffset(DataItemType eType)
        {
            // RTID ranges start and end at 1 and every other type at 0; the offset always starts
            // at 0.
            m_nStartID = ((eType == DataItemType.RTID) ? 1 : 0);
            m_nEndID = ((eType == DataItemType.RTID) ? 1 : 0);
            m_nOffset = 0;
            m_eType = eType;
        }

        public DataItemType				m_eType;
        public int						m_nStartID;
        public int						m_nEndID;
        public int						m_nOffset;
    }

    /// <summary>
    /// Summary description for COffsetInfo.
    /// </summary>
    public class COffsetInfo : Dictionary<DataItemType, COffset>
    {
        public COffsetInfo(CDataWorks dataWorks)
        {
            m_bYesToAll = false;
            m_bNoToAll = false;

            m_bOffsetFKeys = false;
            m_bOffsetEvents = false;

            foreach (CDataTypeDef dataType in dataWorks.TypeDefList)
            {
                if (!CDataItem.IsTypeOffsetable(dataType.BaseType))
                    continue;

                // Dictionary.Add throws ArgumentException on a repeated key, so no two type
                // definitions may share an offsetable base type.
                Add(dataType.BaseType, new COffset(dataType.BaseType));
            }
        }

        #region OffsetFKeyTypes
        public bool IsOffsettingFKeys()
        {
            return m_bOffsetFKeys;
        }

        public bool IsOffsettingEvents()
        {
            return m_bOffsetEvents;
        }

        public void SetOffsetFKeys(bool b)
        {
            m_bOffsetFKeys = b;
        }
        
        public void SetOffsetEvents(bool b)
        {
            m_bOffsetEvents = b;
        }

        #endregion OffsetTypes

        public void SetYesToAllRefs(bool bYesToAll)
        {
            m_bYesToAll = bYesToAll;
        }

        public bool DoYesToAll()
        {
            return m_bYesToAll;
        }

        public void SetNoToAllRefs(bool bNoToAll)
        {
            m_bNoToAll = bNoToAll;
        }

        public bool DoNoToAll()
        {
            return m_bNoToAll;
        }

        private bool m_bYesToAll;
        private bool m_bNoToAll;

        private bool m_bOffsetFKeys;
        private bool m_bOffsetEvents;

    }
}
