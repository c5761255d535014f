/*
 * Gives Device the HDK card's timeouts by overriding six timeout getters with fixed values; the
 * constructor only passes the main form on to the base class.
 */
namespace ConnectionMgr
{
    /// <summary>
    /// The HDK device: a Device with the timeouts of the HDK card
    /// </summary>
    class HdkDevice : Device
    {
        public HdkDevice(MainForm form)
            : base(form)
        {
        }

        public override int getDefaultSendTimeout()
        {
            return 1000;
        }

        public override int getDefaultRecvTimeout()
        {
            return 2000;
        }

        /// <summary>
        /// This is the largest of the six values, and the medium and CFUN receive timeouts fall
        /// between it and the default one.
        /// </summary>
        public override int getLongRecvTimeout()
        {
            return 60000;
        }

        public override int getMediumRecvTimeout()
        {
            return 10000;
        }

        public override int getCfunRecvTimeout()
        {
            return 20000;
        }

        public override int getVeryShortRecvTimeout()
        {
            return 1000;
        }
    }
}
