using System;


namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Class for flowcharts dll loading
    /// </summary>
    public partial class CDLLLoading
    {
        private string _csPath;
        private object _hInstance;
        private UInt16 _useCount;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="csPath"></param>
        public CDLLLoading(string csPath)
        {
            _csPath = csPath;
            _useCount = 0;
            _hInstance = null;

        }

        public object GetHInstance()
        {
            return _hInstance;
        }

        public void Unload()
        {
            // _useCount never drops below zero.
            if (_useCount > 0)
                _useCount--;
            // The library is only released by the Unload call that brings the count to zero; a
            // call when the count is already zero also forces an unload.
            if (_useCount == 0)
                ForceUnload();
        }

        public bool IsLoaded()
        {
            return (_useCount > 0);
        }

        /// <summary>
        /// Releases the library whatever the use count.
        /// </summary>
        public void ForceUnload()
        {
            _useCount = 0;
            _hInstance = null;
        }

    }






}
