/*
 * Holds shared state that is passed around the client: a reference to the Home form, another form,
 * an untyped object and an integer type code, plus the purchase, view and version URLs and the new
 * version number that publicfunction.LoadXML fills in. It also holds a registration flag. All
 * members are plain get/set pairs except GetVersion, which returns a fixed constant.
 */
using System;
using System.Windows.Forms;

namespace client
{
    public class ParamMain
    {
        private int types;
        private Home thisForm;
        private Form paramForm;
        /// <summary>
        /// Untyped payload, so callers must cast it back to whatever type was stored.
        /// </summary>
        private Object objectValue;
        /// <summary>
        /// The URL fields below are filled by LoadXML with '|' already turned into '&amp;'. A field
        /// stays null if the XML had no matching node, and becomes "" if loading failed.
        /// </summary>
        private string buyCutSetupUrl;
        private string buyMapUrl;
        private string viewMapUrl;
        private string buyDataUrl;
        private string viewDataUrl;
        private string buyWpUrl;
        private string viewWpUrl;
        private string versionUrl;
        /// <summary>
        /// Comes from the "view" element of the "version" node.
        /// </summary>
        private string newVersionNo;
        private bool isReg;
        public Home ThisForm
        {
            get { return thisForm; }
            set { thisForm = value; }
        }
        public Form ParamForm
        {
            get { return paramForm; }
            set { paramForm = value; }
        }
        public Object ObjectValue
        {
            get { return objectValue; }
            set { objectValue = value;}
        }
        public int Types
        {
            get { return types; }
            set { types = value; }
        }
        /// <summary>
        /// Not backed by a field, so every instance returns the same compiled-in value.
        /// </summary>
        public int GetVersion
        {
            get { return 20170425; }
        }
        public string BuyCutSetupUrl
        {
            get { return buyCutSetupUrl; }
            set { buyCutSetupUrl = value; }
        }
        public string BuyMapUrl
        {
            get { return buyMapUrl; }
            set { buyMapUrl = value; }
        }
        public string ViewMapUrl
        {
            get { return viewMapUrl; }
            set { viewMapUrl = value; }
        }
        public string BuyDataUrl
        {
            get { return buyDataUrl; }
            set { buyDataUrl = value; }
        }
        public string ViewDataUrl
        {
            get { return viewDataUrl; }
            set { viewDataUrl = value; }
        }
        public string BuyWpUrl
        {
            get { return buyWpUrl; }
            set { buyWpUrl = value; }
        }
        public string ViewWpUrl
        {
            get { return viewWpUrl; }
            set { viewWpUrl = value; }
        }
        public string VersionUrl
        {
            get { return versionUrl; }
            set { versionUrl = value; }
        }
        public string NewVersionNo
        {
            get { return newVersionNo; }
            set { newVersionNo = value; }
        }
        /// <summary>
        /// Defaults to false, and nothing here sets it.
        /// </summary>
        public bool IsReg
        {
            get { return isReg; }
            set { isReg = value; }
        }
    }
}
