using System;
using System.Drawing;
using System.Windows.Forms;


namespace ndisplaydata
{
	/// <summary>
	/// Summary description for displaydata.
	/// </summary>
	public class displaydata
	{
		/// <summary>
		/// Created and started only by BeginDisplay, so SuspendDisplay, ResumeDisplay and OnExit
		/// must not be called before it.
		/// </summary>
		System.Threading.Thread DisplayThread;
		private int mDisplaySpeed;
		private System.Collections.SortedList mQuoteList;
		private System.Drawing.SolidBrush mEraseBrush;
		private System.Drawing.Font mFont;
		private System.Drawing.Color mEraseColor;
		private System.Drawing.Pen mErasePen;
		nticker.ticker t;
		public Graphics dc;
		private Point [] ptArr;
		/// <summary>
		/// Must be built after the ticker has loaded its stock list and preferences, since the
		/// list, font, speed and back colour are captured here.
		/// </summary>
		public displaydata(nticker.ticker _t)
		{
			t = _t;
			dc = t.CreateGraphics();
			mQuoteList = t.GetStockDisplayList;
			mFont = t.GetPreferences.FontDisplay;
			mDisplaySpeed = t.GetPreferences.DisplaySpeed;
			mEraseColor = t.BackColor;
			// Erasing paints in the form's back colour captured at construction, so a later
			// BackColor change leaves old text visible.
			mEraseBrush =new SolidBrush(mEraseColor);
			mErasePen = new Pen(mEraseColor);
		}

		public Font DisplayFont
		{
			get{return mFont;}
			set {mFont = value;}
		}

		public int DisplaySpeed
		{
			get{return mDisplaySpeed;}
			set{mDisplaySpeed = value;}
		}

		public void SuspendDisplay()
		{
			// The flag is cleared before the thread stops, so the ticker is never marked ready
			// while the display thread is suspended.
			t.ReadyForUpdate = false;
			DisplayThread.Suspend();
		}

		public void ResumeDisplay()
		{
			// Mirror of SuspendDisplay: the thread runs again before the ticker is marked ready.
			DisplayThread.Resume();
			t.ReadyForUpdate = true;

		}

		/// <summary>
		/// Any drawing exception is swallowed so a single failed draw does not end the scroll loop.
		/// </summary>
		public void _draw(string s,Point pt,SolidBrush b)
		{
			try
			{
				// GDI+ under Mono must not draw from two threads at once: the window's thread draws.
				t.Invoke(new MethodInvoker(delegate { dc.DrawString(s,mFont,b,pt); }));
			}
			catch (Exception )
			{
				// Do nothing if something goes wrong - this is a big bonkers.
			}
		}

		public void DelClientArea()
		{		
			ptArr = new Point [] { new Point(0,0),
								 new Point (t.ClientSize.Width,0),
								 new Point (t.ClientSize.Width,t.ClientSize.Height),
								 new Point (0,t.ClientSize.Height) };
			dc.FillPolygon(mEraseBrush,ptArr);
		}

		public void DelPoly(Point pt,int len)
		{
			// Erases from the text's top-left down to the bottom of the client area, len
			// characters wide at FontWidth each.
			ptArr = new Point [] { pt,
								 new Point (pt.X+len*t.FontWidth,pt.Y),
								 new Point (pt.X+len*t.FontWidth,t.ClientSize.Height),
								 new Point (pt.X,t.ClientSize.Height) };
			Point[] poly = ptArr;
			t.Invoke(new MethodInvoker(delegate { dc.FillPolygon(mEraseBrush,poly); }));

		}

		/// <summary>
		/// Runs on DisplayThread until aborted; each pass erases, shifts and redraws every stock,
		/// then sleeps 40 ms.
		/// </summary>
		public void MoveText()
		{
			try
			{
				while (true)
				{
					if( mQuoteList.Count == 0)
					{
						// Put a default message up saying that there are no stocks in the portfolio
						_draw("No stocks in portfolio or could not download price data",new Point(0,0),(SolidBrush)Brushes.Black);
					}
					else
					{
						for (int i = 0 ; i < mQuoteList.Count ; i++)
						{
							nticker.stock s = (mQuoteList.GetByIndex(i) as nticker.stock);
							// A stock with no display length yet is treated as 15 characters wide.
							if(s.mLen == 0)
							{
								DelPoly(s.loc1,15);
							}
							else
							{
								DelPoly(s.loc1,s.mLen);
							}
							// Both lines of a stock move together, 2 pixels per 40 ms pass, about
							// 50 pixels a second.
							s.loc1.X -= 2;
							s.loc2.X -= 2;

							// Once the stock is fully off the left edge it is placed after the
							// previous stock in the list, wrapping to the last for the first one,
							// so the ticker loops.
							if (s.loc1.X + s.mLen*t.FontWidth < 0)
							{
								nticker.stock sN;
								if(i==0)
								{
									sN = (mQuoteList.GetByIndex(mQuoteList.Count -1) as nticker.stock);						
								}
								else
								{
									sN = (mQuoteList.GetByIndex(i-1) as nticker.stock);	
								}
								if ( sN.mLen != 0)
								{
									// For example, with the previous stock at X=300, 20 characters
									// long and FontWidth 6, this one restarts at X=420.
									s.loc1.X = sN.loc1.X +sN.mLen*t.FontWidth;					
									s.loc2.X = sN.loc2.X +sN.mLen*t.FontWidth;
								}
								else
								{
									s.loc1.X = sN.loc1.X +15*t.FontWidth;				
									s.loc2.X = sN.loc2.X +15*t.FontWidth;
								}
							}
							// Draw the stock only while it is within the client width.
							if(s.loc1.X < t.ClientSize.Width)
							{
								if ( s.displayString1 != null)
								{
									_draw(s.displayString1,s.loc1,s.mBrush);
									_draw(s.displayString2,s.loc2,s.mBrush);
								}
								else
								{
									// Stocks with no downloaded data show their symbol in black
									// instead of a price.
									s.mBrush = (SolidBrush)Brushes.Black;
									_draw(s.symbol + " No Data",s.loc1,s.mBrush);
								}
							}
						}
					}
					// Sets the frame rate: about 25 passes a second.
					System.Threading.Thread.Sleep(40);
				}
			}
			catch (Exception )
			{
				// If something goes wrong, dispose of the ticker.
				t.Dispose();
			}
		}

		public void BeginDisplay()
		{
			DisplayThread = new System.Threading.Thread(new System.Threading.ThreadStart(MoveText));
			DisplayThread.Start();
		}

		public void OnExit()
		{
// Kill this thread
			try
			{
				DisplayThread.Abort();
			}
			catch(Exception )
			{
				// really no need to do anything for this
				// thread will end anyway :-)
			}
		}

	}
}
