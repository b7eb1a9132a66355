/*
 * Shared base for the additional-information screen. On load it sets the screen header from the
 * observer, and FormatAdditionalInformation turns the observer's lines into list rows. Both rely
 * on ProcessObserver implementing IAdditionalInformationProcessObserver.
 */
using System;
using System.Windows.Forms;

using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using Evvinia.NativeMethods;

using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Forms
{
    public class AdditionalInformationFormBase : JobProcessForm
    {
    	protected IAdditionalInformationProcessObserver AdditionalInformationProcessObserver
    	{
    		get
    		{
    		    // A direct cast, so a process observer of any other type throws
    		    // InvalidCastException here.
    		    return (IAdditionalInformationProcessObserver)ProcessObserver;	
    		}
    	}
    	protected AdditionalInformationFormBase()
        {
            Load += AdditionalInformationFormBaseOnLoad;
        }

        void AdditionalInformationFormBaseOnLoad(object sender, EventArgs e)
        {
            if (!Evvinia.NativeMethods.Environment.DesignTime)
            {
                LayoutManager.GetScreenHeader(this).Text = AdditionalInformationProcessObserver.Header;
            }
        }

        protected SummaryBindingList FormatAdditionalInformation()
        {
            var list = new SummaryBindingList();

            foreach (var line in AdditionalInformationProcessObserver.Lines)
            {
                // Each line becomes one value-only row, and no lines give an empty list.
                list.Add(new SummaryElement("JobSummary.ValueOnly") { AttributeValue = line });
            }
            return list;
        }
    }
}
