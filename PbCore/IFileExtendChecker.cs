/*
 * Internal contract that tests a file name and answers true or false.
 */
using System;


namespace PbCore
{
    interface IFileExtendChecker
    {
        bool Check(String fileName);
    }
}
