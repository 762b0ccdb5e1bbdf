/*
 * Declares the data-received handler signature, passing the sender object with
 * DataReceivedEventArgs.
 */
using System;
using System.Windows;

namespace PbCore
{
    public delegate void DataReceivedEventHandler(Object sender, DataReceivedEventArgs e);
}
