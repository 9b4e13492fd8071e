/*
 * Serves a small GIF verification image and stores its code in the session. Each request draws a
 * fresh four-character code from a cryptographic random source and saves it under CheckCode. It
 * then writes the rendered picture as the whole response. CreateRandomCode builds the text, and
 * CreateImage draws it with noise lines, noise pixels and a border, then replaces any buffered
 * output with the GIF bytes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Solsabex.Web
{
    public class CodeImages : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string checkCode = CreateRandomCode(4);
            // The session value is set before the image is written, and every image request
            // overwrites it, so only the most recently drawn code is kept.
            Session["CheckCode"] = checkCode;
            CreateImage(checkCode);
            
            
        }

        private void CreateImage(string checkCode)
        {
            // Width grows at 14 pixels per character, so a four-character code gives a 56 by 22
            // bitmap.
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(checkCode.Length * 14, 22);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
            try
            {
                //生成随机生成器
                Random random = new Random();

                //清空图片背景色
                g.Clear(System.Drawing.Color.AliceBlue);


                //画图片的干扰线
                for (int i = 0; i < 25; i++)
                {
                    int x1 = random.Next(image.Width);
                    int x2 = random.Next(image.Width);
                    int y1 = random.Next(image.Height);
                    int y2 = random.Next(image.Height);
                    using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Silver)) g.DrawLine(pen, x1, y1, x2, y2);
                }

                System.Drawing.Font font = new System.Drawing.Font("Comic Sans MS", 12, System.Drawing.FontStyle.Bold); ;
                using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkSlateGray)) g.DrawString(checkCode, font, textBrush, 2, 2);
                font.Dispose();
               

                //画图片的前景干扰点
                for (int i = 0; i < 100; i++)
                {
                    int x = random.Next(image.Width);
                    int y = random.Next(image.Height);

                    // random.Next() gives a non-negative int that FromArgb reads as a packed ARGB
                    // value, so each dot gets an arbitrary colour.
                    image.SetPixel(x, y, System.Drawing.Color.FromArgb(random.Next()));
                }

                //画图片的边框线
                using (System.Drawing.Pen border = new System.Drawing.Pen(System.Drawing.Color.Silver)) g.DrawRectangle(border, 0, 0, image.Width - 1, image.Height - 1);

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                // ClearContent drops anything already buffered, so the body holds only the GIF
                // bytes.
                Response.ClearContent();
                Response.ContentType = "image/Gif";
                Response.BinaryWrite(ms.ToArray());
            }
            finally
            {
                g.Dispose();
                image.Dispose();
            }
        }

        public string CreateRandomCode(int codeCount)
        {
            // Splitting on commas gives 36 single-character entries, and that count is the modulus
            // used below.
            string allChar = "#,1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,%,P,Q,R,S,T,U,V,W,X,Y,Z";
            string[] allCharArray = allChar.Split(',');
            string randomCode = "";
            int lastindex = -1;


            System.Security.Cryptography.RandomNumberGenerator rand = System.Security.Cryptography.RandomNumberGenerator.Create();
            byte[] buffer = new byte[4];

            for (int i = 0; i < codeCount; i++)
            {
                rand.GetBytes(buffer);
                // Four random bytes become an unsigned 32-bit value reduced modulo 36, giving an
                // index from 0 to 35.
                int index = (int)(BitConverter.ToUInt32(buffer, 0) % allCharArray.Length);
                // When two consecutive indices match, the whole code is thrown away and generated
                // again from scratch, so a returned code never has the same character twice in a
                // row; indices 7 then 7 trigger a restart.
                if (lastindex != -1 && lastindex == index)
                {
                    return CreateRandomCode(codeCount);
                }
                lastindex = index;
                randomCode += allCharArray[index];
            }

            return randomCode;

        }
    }
}
