// Stand-in for spine's AnimationState, written from the scripts' calls: raises Complete when an
// animation loop ends.
using System;

namespace Spine
{
    public class AnimationState
    {
        public event EventHandler<CompleteArgs> Complete;

        internal void OnComplete()
        {
            EventHandler<CompleteArgs> handler = Complete;
            if (handler != null)
            {
                handler(this, new CompleteArgs());
            }
        }
    }

    public class CompleteArgs : EventArgs
    {
    }
}
