/*
 * Event data that carries one chosen model of any type, set in the constructor and read-only
 * afterwards.
 */
using System;

namespace JalvaTor.TALVAVEL1_certificate.Forms.events
{
    public class ChooseEventArgs<MODEL> : EventArgs
    {    
        private MODEL choosenModel;
        public MODEL ChoosenModel { get { return choosenModel; } }

        public ChooseEventArgs(MODEL model) { choosenModel = model; }
    }
}
