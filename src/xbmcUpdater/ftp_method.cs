/*
 * Declares a handler signature for System.Diagnostics DataReceivedEventArgs.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace xbmcUpdater
{
    public delegate void DataReceivedHandler(object sender, DataReceivedEventArgs e);
}
