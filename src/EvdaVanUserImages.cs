/*
 * Describes one user image by numeric id, external id, URL and height, each exposed through a
 * property that simply reads and writes a private field hidden from the debugger. Unset values
 * default to null for the strings and 0 for height and Id.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class EvdaVanUserImages
    {
        public string external_id {
            [DebuggerStepThrough]
            get
            {  return externalId; }
            [DebuggerStepThrough]
            set
            {  externalId = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string externalId;
        public int height {
            [DebuggerStepThrough]
            get
            {  return imageHeight; }
            [DebuggerStepThrough]
            set
            {  imageHeight = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int imageHeight;
        /// <summary>
        /// Id is a long, so identifiers beyond the int range used by height still fit without
        /// overflow.
        /// </summary>
        public long Id {
            [DebuggerStepThrough]
            get
            {  return imageId; }
            [DebuggerStepThrough]
            set
            {  imageId = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long imageId;
        public string Url {
            [DebuggerStepThrough]
            get
            {  return imageUrl; }
            [DebuggerStepThrough]
            set
            {  imageUrl = value;}
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string imageUrl;
    }
}
