/*
 * Holds a numeric id and a photo's bytes. The Photo setter and the two-argument constructor store
 * a clone of the given array, so later edits to the caller's array do not change the stored photo.
 */
using System;

namespace braraRex.BaseSync
{
    public class ContactPhoto
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private byte[] photo;
        public byte[] Photo
        {
            get { return photo; }
            set
            {
                if (value != null)
                {
                    photo = value.Clone() as byte[];
                }
                else
                {
                    photo = value;
                }
            }
        }
        public ContactPhoto()
        {
            id = 0;
            photo = null;
        }
        public ContactPhoto(int id, Byte[] photo)
        {
            this.id = id;
            this.photo = photo.Clone() as byte[];
        }
    }
}
