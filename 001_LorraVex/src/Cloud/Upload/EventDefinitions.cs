/*
 * Holds a fixed table, built once in the static constructor, that maps a short model number to the
 * list of (event code, subcode, EventDataType) triples accepted for that model, and answers two
 * lookups against it. IsSupported reports whether a model, code and subcode combination appears in
 * the table. GetEventDataOrValue returns the EventDataType recorded for that combination, falling
 * back to EventDataType.None. Both read the same private dictionary, which no shown code changes
 * after construction, so calls need no particular order. The runtime runs the static constructor
 * before the first lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Cloud.Upload
{
    /// <summary>
    /// Static, so one table is shared by every caller in the application domain. The model number
    /// is the only key, and a model absent from the table is treated as supporting no events at
    /// all.
    /// </summary>
    public static class EventDefinitions
    {
        /// <summary>
        /// Key's are Model Number and Value's are the event codes, subcodes, and data types applicable for this model.
        /// </summary>
        private static Dictionary<short, List< Tuple<short, short, EventDataType>>> SupportedEvents { get; set; }

        /// <summary>
        /// Builds every list through the local functions below, then assigns the dictionary in a
        /// single collection initializer. The initializer calls Add for each pair, so repeating a
        /// model number would throw ArgumentException here. Because this is a static constructor,
        /// that error surfaces as TypeInitializationException and leaves the class unusable for the
        /// rest of the process.
        /// </summary>
        static EventDefinitions()
        {
            // Local to the constructor, so it can only be reached through the dictionary below,
            // where model numbers 10241 and 10240 call it. Its 14 entries add four EventMessage
            // subcodes (46, 76, 77, 82) and one EventValue subcode (80) to the same None subcodes
            // used by the MX20L list.
            List<Tuple<short, short, EventDataType>> GetMX800SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 46, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 76, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 77, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 79, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 80, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 82, EventDataType.EventMessage)
                };
            }

            // Used for keys 9241 and 9242. Its 10 entries are exactly the MX800 list with the four
            // EventMessage subcodes removed. So GetEventDataOrValue(9241, 14, 46) falls through to
            // None, while the same call with 10240 yields EventMessage.
            List<Tuple<short, short, EventDataType>> GetMX20LSupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 79, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 80, EventDataType.EventValue)
                };
            }

            // Only key 9476 uses this list. With 8 entries it is the shortest table. Subcodes 3, 4
            // and 16 are absent, so IsSupported(9476, 14, 3) is false, and subcode 25 is its
            // single EventValue entry.
            List<Tuple<short, short, EventDataType>> GetMX100SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Used for key 9218. Its 13 entries hold the same code, subcode and type triples as
            // the MX2202 and MX2205 lists, with EventValue on subcodes 25 and 27 and None
            // everywhere else.
            List<Tuple<short, short, EventDataType>> GetMX1101SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Used for key 9219. Its 18 entries add subcodes 11, 28, 29, 32 and 33 to the MX1101
            // set. Subcodes 29, 32 and 33 carry EventValue, so GetEventDataOrValue(9219, 14, 33)
            // returns EventValue.
            List<Tuple<short, short, EventDataType>> GetMX1102SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 11, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 28, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 29, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 32, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 33, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Called twice in the dictionary, for keys 4356 and 4357, and each call builds a
            // separate List, so the two keys never share an instance. Subcode 47 sits before 24
            // here; since FirstOrDefault matches on code and subcode, entry order changes no
            // result while each pair appears once. It has 17 entries, with EventValue on 25, 27,
            // 29 and 31 and EventMessage on 76 and 77.
            List<Tuple<short, short, EventDataType>> GetMX1104MX1105SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 28, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 29, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 30, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 31, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 76, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 77, EventDataType.EventMessage)
                };
            }

            // Used for key 8705. Its 11 entries match the MX1101 set without subcodes 26 and 27,
            // leaving 25 as the only EventValue.
            List<Tuple<short, short, EventDataType>> GetMX2201SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Used for key 8706. Its 13 entries match the MX1101 and MX2205 lists one for one.
            List<Tuple<short, short, EventDataType>> GetMX2202SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Shared by keys 8707 and 8708. Its 12 entries are the MX2201 set plus subcode 46, the
            // only EventMessage entry, so GetEventDataOrValue(8708, 14, 46) returns EventMessage.
            List<Tuple<short, short, EventDataType>> GetMX2203MX2204SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 46, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Used for key 8709. Its content is identical to the MX2202 list, with EventValue on
            // subcodes 25 and 27.
            List<Tuple<short, short, EventDataType>> GetMX2205SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None)
                };
            }

            // Called for four keys: 8961, 8966, 8962 and 8967. Its 12 entries omit subcode 3 but
            // keep 4, so IsSupported(8961, 14, 3) is false while IsSupported(8961, 14, 4) is true.
            // Subcodes 25 and 27 carry EventValue.
            List<Tuple<short, short, EventDataType>> GetMX2301MX2302MX2301AMX2302ASupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None)
                };
            }

            // Used for key 8963. Its entries are the same 12 triples as the MX2301 list built
            // above.
            List<Tuple<short, short, EventDataType>> GetMX2303SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None)
                };
            }

            // Shared by keys 8964 and 8965. Its 10 entries are the MX2303 set without subcodes 26
            // and 27, so 25 is the only EventValue.
            List<Tuple<short, short, EventDataType>> GetMX2304MX2305SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None)
                };
            }

            // Used for key 9472. At 19 entries it is the largest list, adding subcodes 28, 29, 46
            // through 51, and 75. EventValue is on 25 and 29, and EventMessage is on 46, 51 and
            // 75.
            List<Tuple<short, short, EventDataType>> GetMX2501SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>>
                {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 28, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 29, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 46, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 48, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 49, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 50, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 51, EventDataType.EventMessage),
                    new Tuple<short, short, EventDataType>(14, 75, EventDataType.EventMessage)
                };
            }

            // Used for key 9222. It is the one list without subcode 1, so IsSupported(9222, 14, 1)
            // returns false. Its 14 entries put EventValue on 25, 29 and 40.
            List<Tuple<short, short, EventDataType>> GetMX2001SupportedEvents()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 28, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 29, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 40, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 41, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Shared by keys 8968 and 8969. Its 15 entries are the MX1101 set plus subcodes 28 and
            // 29, giving EventValue on 25, 27 and 29.
            List<Tuple<short, short, EventDataType>> GetMX2306MX2307()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 24, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 25, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 26, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 27, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 28, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 29, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Shared by keys 8970 and 8971. Like the MX800 and MX20L lists, it has subcodes 79 and
            // 80 rather than 24 and 25, with 80 as its single EventValue. Its 11 entries match
            // GetGenericLoggerEvents exactly.
            List<Tuple<short, short, EventDataType>> GetMX2308MX2309()
            {
                return new List<Tuple<short, short, EventDataType>> {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 79, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 80, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Serves four keys: 2502, 8974, 8972 and 8973. Its contents equal the MX2308MX2309
            // list, including the order that puts 7 before 3, which has no effect on lookups.
            List<Tuple<short, short, EventDataType>> GetGenericLoggerEvents()
            {
                return new List<Tuple<short, short, EventDataType>>
                {
                    new Tuple<short, short, EventDataType>(14, 0, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 1, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 2, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 7, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 3, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 4, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 15, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 16, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 79, EventDataType.None),
                    new Tuple<short, short, EventDataType>(14, 80, EventDataType.EventValue),
                    new Tuple<short, short, EventDataType>(14, 47, EventDataType.None),
                };
            }

            // Each value is a fresh list from its own factory call, so a change to one key's list
            // would not show up under another key, even when both use the same function. A model
            // number not listed here makes IsSupported return false and GetEventDataOrValue return
            // None for every code and subcode. To add a model, append a pair whose number is not
            // already present. Every entry in every list uses event code 14.
            SupportedEvents = new Dictionary<short, List<Tuple<short, short, EventDataType>>>
            {
                { 9476, GetMX100SupportedEvents() },
                { 9218, GetMX1101SupportedEvents() },
                { 9219, GetMX1102SupportedEvents() },
                { 4356, GetMX1104MX1105SupportedEvents() },
                { 4357, GetMX1104MX1105SupportedEvents() },
                { 8705, GetMX2201SupportedEvents() },
                { 8706, GetMX2202SupportedEvents() },
                { 8707, GetMX2203MX2204SupportedEvents() },
                { 8708, GetMX2203MX2204SupportedEvents() },
                { 8709, GetMX2205SupportedEvents() },
                { 8961, GetMX2301MX2302MX2301AMX2302ASupportedEvents() },
                { 8966, GetMX2301MX2302MX2301AMX2302ASupportedEvents() },
                { 8962, GetMX2301MX2302MX2301AMX2302ASupportedEvents() },
                { 8967, GetMX2301MX2302MX2301AMX2302ASupportedEvents() },
                { 8963, GetMX2303SupportedEvents() },
                { 8964, GetMX2304MX2305SupportedEvents() },
                { 8965, GetMX2304MX2305SupportedEvents() },
                { 9472, GetMX2501SupportedEvents() },
                { 9222, GetMX2001SupportedEvents() },
                { 8968, GetMX2306MX2307() },
                { 8969, GetMX2306MX2307() },
                { 8970, GetMX2308MX2309() },
                { 8971, GetMX2308MX2309() },
                { 10241, GetMX800SupportedEvents() },
                { 10240, GetMX800SupportedEvents() },
                { 9241, GetMX20LSupportedEvents() },
                { 9242, GetMX20LSupportedEvents() },
                { 2502, GetGenericLoggerEvents() },
                { 8974, GetGenericLoggerEvents() },
                { 8972, GetGenericLoggerEvents() },
                { 8973, GetGenericLoggerEvents() },
            };
        }

        /// <summary>
        /// Checks the model first, so an unknown number yields false. The model's list is then
        /// scanned in order for a triple with both the given code and subcode. The stored
        /// EventDataType plays no part, so an entry recorded as None still counts as supported.
        /// Example: (9476, 14, 25) is true, and (9476, 14, 26) is false.
        /// </summary>
        public static bool IsSupported(short modelNumber, short eventCode, short eventSubCode)
        {
            // FirstOrDefault yields null when nothing matches because Tuple is a reference type,
            // and the != null test depends on that. The && short-circuits, so the indexer is never
            // reached for a missing key.
            return SupportedEvents.ContainsKey(modelNumber) && SupportedEvents[modelNumber].FirstOrDefault(e => e.Item1 == eventCode && e.Item2 == eventSubCode) != null;
        }

        /// <summary>
        /// Returns the third item of the first triple that matches code and subcode for the model.
        /// None comes back in three cases the caller cannot tell apart: an unknown model, an
        /// unmatched code and subcode, and a supported event recorded as None. Pair it with
        /// IsSupported when that difference matters. Example: (10240, 14, 80) gives EventValue,
        /// (10240, 14, 82) gives EventMessage, and (9241, 14, 82) gives None.
        /// </summary>
        public static EventDataType GetEventDataOrValue(short modelNumber, short eventCode, short eventSubCode)
        {
            // Guards the indexer below, which would throw KeyNotFoundException for a model number
            // absent from the table.
            if(SupportedEvents.ContainsKey(modelNumber))
            {
                // Uses the same match rule as IsSupported, so both methods agree on which triples
                // exist.
                Tuple<short, short, EventDataType> supportedEvent = SupportedEvents[modelNumber].FirstOrDefault(e => e.Item1 == eventCode && e.Item2 == eventSubCode);
                if (supportedEvent != null)
                {
                    return supportedEvent.Item3;
                }
            }

            // Reached for an unknown model or for a code and subcode pair that is not in the
            // model's list.
            return EventDataType.None;
        }
    }
}
