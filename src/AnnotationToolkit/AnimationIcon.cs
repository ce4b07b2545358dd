/*
 * Base for an animated image moving from an origin to a destination; subclasses compute the
 * position, draw the image, and raise the flag when the endpoints change.
 */
using System;
using System.Drawing;

namespace PrivacyGuard.AnnotationToolkit
{
    public abstract class AnimationIcon
    {
        public const int ALPHA = 255;

        protected Image icon;
        protected Point currPos;
        protected Point orgPos;
        protected Point destPos;

        protected Boolean invalidateIcon = false;

        private String icon_uri = "images/warning-smaller.png";


        public AnimationIcon(Point o, Point d)
        {
            // The path is relative to the working directory, and every instance loads its own copy
            // of the image.
            icon = Image.FromFile(icon_uri);
            orgPos = o;
            destPos = d;
        }

        public Boolean InvalidateIcon
        {
            get{return invalidateIcon;}
            set{invalidateIcon = value; }
        }


        public abstract void UpdateAnimation(double step);
        public abstract void DisplayAnimation(Graphics g);
        public abstract void UpdateIcon(AnimationIcon ic);


    }
}
