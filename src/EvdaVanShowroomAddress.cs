/*
 * Holds a showroom's postal address and map coordinates as eight string properties, each a plain
 * pass-through to its own private field. There is no validation, trimming or null check, so
 * whatever is assigned, including null or an empty string, is returned unchanged. The debugger
 * attributes change only the debugging experience: accessors are stepped over and backing fields
 * are hidden, so each value shows once under its property name.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class EvdaVanShowroomAddress
    {
        public string Pincode {
            // DebuggerStepThrough makes step-into skip this accessor, so stepping through code
            // that reads or writes Pincode goes straight past it.
            [DebuggerStepThrough]
            get
            {  return pincode; }
            [DebuggerStepThrough]
            set
            {  pincode = value;}
        }
        /// <summary>
        /// Hidden from debugger variable windows so the value is listed only under Pincode rather
        /// than twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pincode;
        public string addressLine1 {
            [DebuggerStepThrough]
            get
            {  return firstAddressLine; }
            [DebuggerStepThrough]
            set
            {  firstAddressLine = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string firstAddressLine;
        public string addressLine2 {
            [DebuggerStepThrough]
            get
            {  return secondAddressLine; }
            [DebuggerStepThrough]
            set
            {  secondAddressLine = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string secondAddressLine;
        public string locality {
            [DebuggerStepThrough]
            get
            {  return localityName; }
            [DebuggerStepThrough]
            set
            {  localityName = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string localityName;
        public string city {
            [DebuggerStepThrough]
            get
            {  return cityName; }
            [DebuggerStepThrough]
            set
            {  cityName = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cityName;
        public string state {
            [DebuggerStepThrough]
            get
            {  return stateName; }
            [DebuggerStepThrough]
            set
            {  stateName = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string stateName;
        /// <summary>
        /// Latitude is kept as text, and nothing here parses it or checks its range, so callers
        /// needing a number must convert it and handle bad or empty input themselves.
        /// </summary>
        public string latitude {
            [DebuggerStepThrough]
            get
            {  return latitudeValue; }
            [DebuggerStepThrough]
            set
            {  latitudeValue = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string latitudeValue;
        public string longitude {
            [DebuggerStepThrough]
            get
            {  return longitudeValue; }
            [DebuggerStepThrough]
            set
            {  longitudeValue = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string longitudeValue;
    }
}
