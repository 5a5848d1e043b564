/*
 * An exception that only passes its message to the base Exception and adds no fields.
 */
using System;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// 再生に必要なフィルタが無い
    /// </summary>
    public class FilterNotFoundException : Exception
    {
        public FilterNotFoundException(string message)
            : base(message)
        {
        }
    }
}
