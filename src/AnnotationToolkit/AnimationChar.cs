/*
 * Base for one animated text character travelling from an origin to a destination point;
 * subclasses set the current position in UpdateAnimation, draw it in DisplayAnimation and take
 * another instance's data in UpdateChar.
 */
using System;
using System.Drawing;

namespace PrivacyGuard.AnnotationToolkit
{
    public abstract class AnimationChar
    {
        protected String letter;
        protected Point currPos;
        protected Point orgPos;
        protected Point destPos;
        /// <summary>
        /// Centered on both axes, so text drawn into a rectangle sits at the rectangle's midpoint.
        /// </summary>
        protected StringFormat drawFmt;

        protected Boolean invalidateChar = false;
        

        public AnimationChar(String l, Point o, Point d)
        {
            letter = l;
            orgPos = o;
            destPos = d;
            drawFmt = new StringFormat();
            drawFmt.Alignment = StringAlignment.Center;
            drawFmt.LineAlignment = StringAlignment.Center;
        }
        

        public Boolean InvalidateChar
        {
            get{return invalidateChar;}
            set{invalidateChar = value; }
        }

        public abstract void UpdateAnimation(double step);
        public abstract void DisplayAnimation(Graphics g);
        public abstract void UpdateChar(AnimationChar c);
    }
}
