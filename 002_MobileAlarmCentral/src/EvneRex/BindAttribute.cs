/*
 * Attribute that stores the integer view id passed to its constructor.
 */
using System;

namespace EvneRex
{
    internal class BindAttribute : Attribute
    {
        public int ViewId;

        public BindAttribute(int viewId)
        {
            ViewId = viewId;
        }
    }
}
