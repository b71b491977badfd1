/*
 * Holds the ticker's display options (opacity, refresh interval, font, top-most flag and scroll
 * speed) and keeps them and the stock list in step with config\Ticker.xml under the master home
 * folder. The constructor sets defaults and lets ReadXMLDoc overwrite them and add the saved
 * stocks to the caller's SortedList. It then builds the font and merges in the Portfolio and Watch
 * holdings. GetPreferences and SetPreferences copy the options to and from a settings dialog.
 * WriteXMLDoc saves the list and options in the same element and attribute layout that ReadXMLDoc
 * parses.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using nsettingsdlg;

namespace npreference
{
	/// <summary>
	/// Summary description for preference.
	/// </summary>
	public class preference
	{

		private double mOpacity;
		private int mRefreshTime;
		private string mFontName;
		private Font mFont;
		private float mFontSize;
		private FontStyle mFontStyle;
		private bool mTopMost;
		/// <summary>
		/// The constructor gives this no default, so it stays 0 unless the file supplies
		/// displayspeed.
		/// </summary>
		private int mDisplaySpeed;
		
		/// <summary>
		/// Full path of the settings file, used for both reading and writing.
		/// </summary>
		private string xmlFile;

		/// <summary>
		/// Starts from an opaque, top-most ticker asking for quotes every 6 minutes in 8 pt regular
		/// Verdana, takes the saved list and options from config\Ticker.xml when it exists, then
		/// adds the Portfolio and Watch holdings not already present as displayed ".AX" stocks
		/// keyed by their symbol.
		/// </summary>
		public preference(SortedList pQList)
		{
            GALVEFEN.MasterConfig config = new GALVEFEN.MasterConfig().load();
            GALVEFEN.Portfolio portfolio = new GALVEFEN.Portfolio("Portfolio").load(config);
            GALVEFEN.Portfolio watch = new GALVEFEN.Portfolio("Watch").load(config);

            mOpacity = 1.0;
            mRefreshTime = 360000;
            mTopMost = true;
            mFontName = "Verdana";
			mFontSize = 8;
			mFontStyle = FontStyle.Regular;
            xmlFile = config.masterHome + "\\config\\Ticker.xml";
            // The file is read only if it exists; otherwise the defaults above stand and no stocks
            // are added at this step.
            if (File.Exists(xmlFile))
                ReadXMLDoc(pQList);
			// The font is built after reading, so a font name, size or style taken from the file
			// replaces the defaults.
			mFont = new Font(mFontName,mFontSize,mFontStyle);

            // SortedList.Add throws on a key already present, so each holding is checked first.
            // For example, a holding BHP becomes key BHP.AX and is skipped if the file already
            // listed BHP.AX or the Portfolio loop added it.
            for (int i = 0; i < portfolio.holdings.Length; i++) {
                if (!pQList.Contains(portfolio.holdings[i] + ".AX")) {
                    pQList.Add(portfolio.holdings[i] + ".AX",new nticker.stock(portfolio.holdings[i] + ".AX", true));
                }
            }

            for (int i = 0; i < watch.holdings.Length; i++) {
                if (!pQList.Contains(watch.holdings[i] + ".AX")) {
                    pQList.Add(watch.holdings[i] + ".AX",new nticker.stock(watch.holdings[i] + ".AX", true));
                }
            }
		}

		public void GetPreferences(settingsdlg s)
		{
			// The dialog is filled from the current values so it opens showing them;
			// SetPreferences reads them back.
			s.SettingFont = mFont;
			s.SettingFontStyle = mFontStyle;
			s.SettingOpacity = mOpacity;
			s.SettingRefreshTime = mRefreshTime;
			s.SettingsTopMost = mTopMost;
			s.DisplaySpeed = mDisplaySpeed;
		}

		public void SetPreferences(settingsdlg s)
		{
			// Only mFont is replaced, not mFontName or mFontSize. WriteXMLDoc saves mFont.Name and
			// mFont.SizeInPoints, so the saved font still follows the dialog.
			mFont = s.SettingFont;
			mFontStyle = s.SettingFontStyle;
			mOpacity = s.SettingOpacity;
			mRefreshTime = s.SettingRefreshTime;
			mTopMost = s.SettingsTopMost;
			mDisplaySpeed = s.DisplaySpeed;
		}

		public double Opacity
		{
			get
			{
				return mOpacity;
			}
			set
			{
				mOpacity = value;
			}
		}

		public int RefreshTime
		{
			get
			{
				return mRefreshTime;
			}
			set
			{
				mRefreshTime = value;
			}
		}

		public Font FontDisplay
		{
			get{return mFont;}
			set {mFont = value;}
		}

		public bool TopMost
		{
			get{return mTopMost;}
			set {mTopMost = value;}
		}

		public int DisplaySpeed
		{
			get{return mDisplaySpeed;}
			set {mDisplaySpeed = value;}
		}
		
		private void ReadXMLDoc(SortedList pQList)
		{
			nticker.stock stk = null;
			// Prefer using the XML reader to the older "Read methods" because it is faster and follows the WWW
			// standards

			XmlTextReader reader = new XmlTextReader(xmlFile);
			// With no resolver, external resources such as a DTD named in the file are not
			// fetched.
			reader.XmlResolver = null;
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						// Only elements that carry attributes are examined, so the root element
						// and any bare elements are passed over.
						if (reader.HasAttributes)
						{
							if(reader.Name == "stock")
							{
								// A stock element without a symbol attribute gets an empty symbol,
								// and display is true only for the exact value Y.
								string t_symbol="";
								bool t_display=false;
								for(int i=0;i<reader.AttributeCount;i++)
								{
									reader.MoveToAttribute(i);
									if(reader.Name=="symbol")
									{
										t_symbol = reader.Value;
									}
									if(reader.Name=="display" & reader.Value == "Y")
									{
										t_display = true;
									}
								}
								stk = new nticker.stock(t_symbol,t_display);
								// Add throws if the same symbol appears twice in the file, and the
								// exception leaves the constructor.
								pQList.Add(stk.symbol,stk);
							}
							if(reader.Name == "preferences")
							{
								for(int i=0;i<reader.AttributeCount;i++)
								{
									reader.MoveToAttribute(i);
									if(reader.Name == "opacity")
									{
										// Convert parses in the current culture; a value that does
										// not parse throws out of the constructor.
										mOpacity = Convert.ToDouble(reader.Value);
									}
									if(reader.Name == "refreshtime")
									{
										mRefreshTime = Convert.ToInt32(reader.Value);
									}
									if(reader.Name == "font")
									{
										mFontName = reader.Value;	
									}
									if(reader.Name == "fontsize")
									{
										mFontSize = (float)Convert.ToDouble(reader.Value);	
									}
									if(reader.Name == "fontstyle")
									{
										// Matching is case-sensitive and sets a single style; an
										// unknown value keeps the earlier style.
										if(reader.Value == "bold") mFontStyle = FontStyle.Bold;
										if(reader.Value == "italic") mFontStyle = FontStyle.Italic;
										if(reader.Value == "strikeout") mFontStyle = FontStyle.Strikeout;
										if(reader.Value == "underline") mFontStyle = FontStyle.Underline;	
										if(reader.Value == "regular") mFontStyle = FontStyle.Regular;
									}
									if(reader.Name == "topmost")
									{
										// Any value other than false or true leaves the flag
										// unchanged.
										if(reader.Value == "false")
										{
											mTopMost = false;
										}
										if(reader.Value == "true")
										{
											mTopMost = true;
										}
									}
									if(reader.Name == "displayspeed")
									{
										mDisplaySpeed = Convert.ToInt32(reader.Value);
									}
								}
							}
						}
					}
						break;
					// All other node types are ignored, because settings are read only from
					// element attributes.
					case XmlNodeType.None:
						break;
					case XmlNodeType.Attribute:
						break;
					case XmlNodeType.Text:
						break;
					case XmlNodeType.CDATA:
						break;
					case XmlNodeType.EntityReference:
						break;
					case XmlNodeType.Entity:
						break;
					case XmlNodeType.ProcessingInstruction:
						break;
					case XmlNodeType.Comment:
						break;
					case XmlNodeType.Document:
						break;
					case XmlNodeType.DocumentType:
						break;
					case XmlNodeType.DocumentFragment:
						break;
					case XmlNodeType.Notation:
						break;
					case XmlNodeType.Whitespace:
						break;
					case XmlNodeType.SignificantWhitespace:
						break;
					case XmlNodeType.EndElement:
						break;
				}

			}
		}

		/// <summary>
		/// Overwrites the settings file with a root xml element. It holds one stock element per
		/// list entry, in the list's sorted key order, followed by a single preferences element.
		/// For example, a displayed stock is written with its symbol and display set to Y.
		/// </summary>
		public void WriteXMLDoc(SortedList pList)
		{
			// create an XmlTextWriter opject
			XmlTextWriter writer = new XmlTextWriter(xmlFile,null);

			// Set the writer options to use indent - gives a more readable version of the XML
			writer.Formatting = Formatting.Indented;

			writer.WriteStartDocument();
			writer.WriteStartElement("xml");

			for(int i=0;i < pList.Count;i++)
			{
				writer.WriteStartElement("stock");
				writer.WriteAttributeString("symbol",((nticker.stock) pList.GetByIndex(i)).symbol);
				if(((nticker.stock) pList.GetByIndex(i)).display)
				{
					writer.WriteAttributeString("display","Y");
				}
				else
				{
					writer.WriteAttributeString("display","N");
				}
				writer.WriteEndElement();
			}
			writer.WriteStartElement("preferences");
			// Numbers are written in the current culture, which matches how ReadXMLDoc converts
			// them back.
			writer.WriteAttributeString("opacity",mOpacity.ToString());
			writer.WriteAttributeString("refreshtime",mRefreshTime.ToString());
			writer.WriteAttributeString("font",mFont.Name);
			writer.WriteAttributeString("fontsize",mFont.SizeInPoints.ToString());
			// Only single styles have a case. A combined style such as Bold|Italic writes no
			// fontstyle attribute, and reading the file then keeps the Regular default.
			switch (mFontStyle)
			{
				case FontStyle.Bold:
					writer.WriteAttributeString("fontstyle","bold");
					break;
				case FontStyle.Italic:
					writer.WriteAttributeString("fontstyle","italic");
					break;
				case FontStyle.Strikeout:
					writer.WriteAttributeString("fontstyle","strikeout");
					break;
				case FontStyle.Underline:
					writer.WriteAttributeString("fontstyle","underline");
					break;
				case FontStyle.Regular:
					writer.WriteAttributeString("fontstyle","regular");
					break;
			}
			if(mTopMost)
			{
				writer.WriteAttributeString("topmost","true");
			}
			else
			{
				writer.WriteAttributeString("topmost","false");
			}
			writer.WriteAttributeString("displayspeed",mDisplaySpeed.ToString());

			// Closes the preferences element; the next call closes the root.
			writer.WriteEndElement();
    
			writer.WriteEndElement();

			writer.WriteEndDocument();
			// Flush the writer cache to the disk
			writer.Flush();

			// Close the output stream
			writer.Close();

		}
	}
}
