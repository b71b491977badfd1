/*
 * Checks stored price alerts against each equity's daily price data and reports the ones that have
 * triggered. ProcessAlerts reads the alert table from config\Alerts.xml under
 * masterConfig.masterHome. For each row it loads daily prices through the DataUpdateCentre.
 * getValue then turns each side of the row into a number before the row's operator compares them.
 * Triggered rows are collected by index and, on request, summed up in one message box.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace GALVEFEN {
	public class AlertManager	{
		public AlertManager() {
		}

		/// <summary>
		/// Returns the zero-based row numbers of the triggered alerts. A missing file, an
		/// unreadable file or a file with no tables gives an empty list. Rows with no price data,
		/// or with an unknown operator, show an error box and are left out.
		/// </summary>
		public static ArrayList ProcessAlerts(	MasterConfig	masterConfig,
											bool			showMessage)
		{
			ArrayList alertList = new ArrayList();
			DataSet alertSet = new DataSet("AlertSet");
			String alertMessage = "";

			//
			// Load alert file
			//
			try {
				if (File.Exists(masterConfig.masterHome + @"\config\Alerts.xml")) {
					alertSet.ReadXml(masterConfig.masterHome + @"\config\Alerts.xml");
				}
			}
			catch (Exception) {
				return alertList;
			}

			//
			// Check if there are any alerts setup
			//
			if (alertSet.Tables.Count == 0) {
				return alertList;
			}

			//
			// Loop through the alerts checking if they are end
			// in the alert state
			//
			DataTable table = alertSet.Tables[0];
			DataUpdateCentre dataUpdateCentre = DataUpdateCentre.getDataUpdateCentre();
			dataUpdateCentre.setConfiguration(masterConfig, new Portfolio());
			for (int i = 0; i < table.Rows.Count; i++) {
				String equity = (string) table.Rows[i]["Equity"];

				//
				// Load Price Data
				//
				PriceData priceData = new PriceData();
				dataUpdateCentre.loadEquityPriceData(equity, ref priceData, "Daily");
				if (priceData.numPrices <= 0) {
					MessageBox.Show("Could not load any price data while checking alerts for " + equity, "Error");
					continue;
				}

				//
				// Check Alert
				//
				String alertOperator = (string) table.Rows[i]["Operator"];
				String leftAttribute = (string) table.Rows[i]["Left Attribute"];
				String rightAttribute = (string) table.Rows[i]["Right Attribute"];
				
				float leftValue = 0;
				// A typed-in number is read only when that side's attribute is Value.
				// Convert.ToSingle parses with the current culture and throws FormatException on
				// text that is not a number.
				if ((string) table.Rows[i]["Left Value"] != "" && leftAttribute == "Value") {
					leftValue = Convert.ToSingle((string) table.Rows[i]["Left Value"]);
				}
				float rightValue = 0;
				if ((string) table.Rows[i]["Right Value"] != "" && rightAttribute == "Value") {
					rightValue = Convert.ToSingle((string) table.Rows[i]["Right Value"]);
				}
				leftValue = getValue(leftValue, leftAttribute, priceData);
				rightValue = getValue(rightValue, rightAttribute, priceData);

				// Example: for equity ABC, Close Greater Than Value 10.5 with a last close of 11
				// gives 11 > 10.5, so the row triggers and adds "Alert: ABC Close is Greater Than
				// Value (10.5)".
				bool alertState = false;
				switch (alertOperator) {
					case "Greater Than":
						if (leftValue > rightValue) {
							alertState = true;
						}
						break;
					case "Less Than":
						if (leftValue < rightValue) {
							alertState = true;
						}
						break;
					case "Equal To":
						if (leftValue == rightValue) {
							alertState = true;
						}
						break;
					default:
						MessageBox.Show("Unknown operation while processing alerts : " + alertOperator, "Error");
						break;
				}

				//
				// Build a messsage string if the alert is in a
				// alert state.
				//
				if (alertState) {
					// The raw cell text is shown whenever it is non-empty, even when the attribute
					// is not Value and the number went unused.
					String left  = (string) table.Rows[i]["Left Value"];
					String right = (string) table.Rows[i]["Right Value" ];

					alertMessage += "Alert: " + equity + " " + leftAttribute;
					if (left != "") {
						alertMessage += " (" + left + ")";
					}
					alertMessage += " is " + alertOperator + " " + rightAttribute;
					if (right != "") {
						alertMessage += " (" + right + ")";
					}
					alertMessage += "\r\n";

					alertList.Add(i);
				}
			}

			//
			// Show alert message if there is anything to report
			//
			if (showMessage && alertMessage != "") {
				MessageBox.Show(alertMessage, "Alert");
			}
			return alertList;
		}

		/// <summary>
		/// Maps an attribute name to a figure from the last price entry, at index numPrices-1, so
		/// priceData must hold at least one price; ProcessAlerts checks this first. Ranges are
		/// absolute, so high 12 and low 11.5 give 0.5. Any other name, Value included, returns
		/// realValue unchanged.
		/// </summary>
		private static float getValue(float realValue, string attribute, PriceData priceData) {
			switch (attribute) {
				case "High":
					realValue = priceData.m_high[priceData.numPrices-1];
					break;
				case "Low":
					realValue = priceData.m_low[priceData.numPrices-1];
					break;
				case "Close":
					realValue = priceData.m_close[priceData.numPrices-1];
					break;
				case "Open":
					realValue = priceData.m_open[priceData.numPrices-1];
					break;
				case "Volume":
					realValue = priceData.m_volume[priceData.numPrices-1];
					break;
				case "High Low Range":
					realValue = Math.Abs(priceData.m_high[priceData.numPrices-1] - priceData.m_low[priceData.numPrices-1]);
					break;
				case "Open Close Range":
					realValue = Math.Abs(priceData.m_open[priceData.numPrices-1] - priceData.m_close[priceData.numPrices-1]);
					break;
				default:
					break;
			}
			return realValue;
		}

	}
}
