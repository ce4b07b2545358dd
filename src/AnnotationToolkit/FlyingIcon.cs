/*
 * Animates the icon vertically from its origin toward its destination while keeping the origin's
 * X, and flags itself when it is given new endpoints.
 */
using System;
using System.Drawing;

namespace PrivacyGuard.AnnotationToolkit
{
    public class FlyingIcon : AnimationIcon
    {
        public FlyingIcon(Point o, Point d)
            : base(o, d)
        {
        }


        public override void UpdateAnimation(double step)
        {
            currPos.X = orgPos.X;
            // At step 0, tan is 0 and Y equals orgPos.Y. Y reaches destPos.Y when tan(step) equals
            // π/2, which is near step 1.004.
            currPos.Y = destPos.Y - (int)((destPos.Y - orgPos.Y) * (1 - (Math.Tan(step) / (Math.PI / 2))));
        }

        public override void DisplayAnimation(Graphics g)
        {
            g.DrawImage(icon, currPos);
        }

        public override void UpdateIcon(AnimationIcon ic)
        {
            Point d = (ic as FlyingIcon).orgPos;
            Point e = (ic as FlyingIcon).destPos;
            
            if (!orgPos.Equals(d) || !destPos.Equals(e))
                invalidateIcon = true;
            
            orgPos = d;
            destPos = e;
            
        }
    }

}
