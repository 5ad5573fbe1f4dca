/*
 * Keeps a process-wide list of frame definitions behind one lock. The list is created lazily on
 * first use and seeded with six default entries. Each public member takes the lock and calls
 * CreateIfNecessary before touching the list. List hands back a copy, so callers can enumerate
 * without holding the lock. Clear resets the list to the defaults rather than leaving it empty.
 */
using System;
using System.Collections.Generic;

namespace Talraro.LanteTia
{
    public static class FrameDefinitionManager
    {
        private static readonly object _mutex = new Object();

        private static List<FrameDefinition> _definitions = null;

        public static IEnumerable<FrameDefinition> List
        {
            get
            {
                lock (_mutex)
                {
                    CreateIfNecessary();

                    return new List<FrameDefinition>(_definitions);
                }
            }
        }

        public static void Add(FrameDefinition definition)
        {
            lock (_mutex)
            {
                CreateIfNecessary();

                _definitions.Add(definition);
            }
        }

        public static void Remove(FrameDefinition definition)
        {
            lock (_mutex)
            {
                CreateIfNecessary();

                _definitions.Remove(definition);
            }
        }

        public static void Clear()
        {
            lock (_mutex)
            {
                CreateIfNecessary();

                _definitions.Clear();
                // Advertising, Description and InitialListButtons are registered with both flags
                // false. The other three use the public constructor, so RequiresAck is false and
                // IsReply is true.
                _definitions.Add(new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.Advertising, 0, false, false));
                _definitions.Add(new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.Description, 0, false, false));
                _definitions.Add(new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.Challenge, 16));
                _definitions.Add(new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.SoftwareVersion, 11));
                _definitions.Add(new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.InitialListButtons, 21, false, false));
                _definitions.Add(new FrameDefinition(Talraro.LanteTia.ResponseFrame.Command.Ping, 21));
            }
        }

        private static void CreateIfNecessary()
        {
            if (_definitions == null)
            {
                // The field must be set before calling Clear. Clear calls back into this method,
                // and while the field is still null that would recurse without end.
                _definitions = new List<FrameDefinition>();

                // The caller already holds _mutex here. Monitor locks are re-entrant for the same
                // thread, so the nested lock in Clear does not block.
                Clear();
            }
        }
    }
}
