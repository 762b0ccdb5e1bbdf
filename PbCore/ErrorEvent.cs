/*
 * Declares the error handler signature, passing the sender with ErrorMessageEventArgs.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace PbCore
{
	public delegate void ErrorEventHandler(Object sender, ErrorMessageEventArgs e);
}
