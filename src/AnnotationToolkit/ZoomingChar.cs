/*
 * Animates a letter that moves from origin to destination while growing and fading, using atan of
 * the step to drive position, size and transparency, then draws it centered on its current point.
 */
using System;
using System.Drawing;

namespace PrivacyGuard.AnnotationToolkit
{
    public class ZoomingChar : AnimationChar
    {
        public const int ALPHAMAX = 100;
        public const int ALPHAMIN = 0;
        public const int SIZEMAX = 800;
        public const int SIZEMIN = 100;

        public const String FONTNAME = "Tahoma";


        private SolidBrush textBrush;
        private int alpha = 0;
        private int charSize = SIZEMIN;


        public ZoomingChar(String l, Point o, Point d)
            : base(l, o, d)
        {
            textBrush = new SolidBrush(Color.FromArgb(ALPHAMAX, Color.OrangeRed));
        }

        public override void UpdateAnimation(double d)
        {
            // Since atan(0)=0, the letter starts at orgPos; it reaches destPos when atan(d)=1,
            // near d=1.557, and passes beyond destPos for larger d.
            currPos.X = destPos.X - (int)((destPos.X - orgPos.X) * (1 - Math.Atan(d)));
            currPos.Y = destPos.Y - (int)((destPos.Y - orgPos.Y) * (1 - Math.Atan(d)));
            charSize = SIZEMIN + (int)(((SIZEMAX - SIZEMIN) * Math.Atan(d)));
            // For d=1, atan is about 0.785, which gives a charSize of 649 and an alpha of 21.
            alpha = (int)(ALPHAMAX * (1 - Math.Atan(d)));
            // Clamped because atan(d) can exceed 1, and Color.FromArgb rejects a negative alpha.
            alpha = alpha > 0 ? alpha : 0;
        }

        public override void DisplayAnimation(Graphics g)
        {
            
            textBrush.Color = Color.FromArgb(alpha, Color.OrangeRed);

            RectangleF rect = new RectangleF(currPos.X - charSize, currPos.Y - charSize, charSize * 2, charSize * 2);

            using (Font font = new Font(FONTNAME, charSize))
                g.DrawString(letter, font, textBrush, rect, drawFmt);
        }

        public override void UpdateChar(AnimationChar c)
        {
            String l = (c as ZoomingChar).letter;
            Point d = (c as ZoomingChar).orgPos;
            Point e = (c as ZoomingChar).destPos;

            // Only a change of endpoints raises the flag; a new letter on its own does not.
            if (!orgPos.Equals(d) || !destPos.Equals(e))
                invalidateChar = true;

            letter = l;
            orgPos = d;
            destPos = e;

        }
    }
}
