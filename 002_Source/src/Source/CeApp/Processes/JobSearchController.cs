/*
 * Controls the job search screen. The flow shows JobListSearchForm, and a SelectionMade result
 * leads to AutoJobSelectProcess. Loading wires the Enter key, the Select soft key and the Clear
 * soft key, then gives the form the loaded job data and the search types that the "Search"
 * configuration enables. On select, the form's SelectedJob is stored in JobSelected before
 * navigating, because AutoJobSelectProcess reads it through IJobSearchController.
 */
using System;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.Utils;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBaseForm;
using static Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.AppWide;
using BraneRio;
using Evvinia.CEApp.Processes.Search;

namespace Evvinia.CEApp.Processes
{
  class JobSearchController : StandardProcessControllerBaseX, IJobSearchController
  {
    /// <summary>
    /// Stays null until a selection is made through the select handler.
    /// </summary>
    UJobData jobSelected;

    public JobSearchController()
    {
      flowControl = new WorkBranches()
                      .Add(WorkBranch.Inst<Forms.Search.JobListSearchForm>().When(WorkResult.SelectionMade).Go<AutoJobSelectProcess>())
                      .Add(WorkBranch.Inst<AutoJobSelectProcess>());
    }

    #region IJobSearchController Members

    public BraneRio.UJobData JobSelected
    {
      get { return jobSelected; }
      // The setter is private, so only the select handler sets the chosen job.
      private set { jobSelected = value; }
    }

    #endregion

    public override void Update(IProcessControlUI f)
    {
    }

    public override void Loading(IProcessControlUI f)
    {
      // The form must be a JobProcessForm. Otherwise Loading throws a NullReferenceException
      // naming the owner.
      JobProcessForm form = f as JobProcessForm;
      if (form != null)
      {
        form.AddKeyHandler(new KeyHandler(SearchSelectKeyHandler));

        form.AddRhsMenu(new MenuItemDefinition(form.Translator.Text("menuSelect"), true, SearchSelectSoftKeyHandler));
        form.AddMenu(new MenuItemDefinition(form.Translator.Text("menuClear"), true, ClearHandler));

        //get the data into the thing so it can load the view
        IJobSearch js = form as IJobSearch;
        if (js != null)
        {
					// The form receives the shared JobStatusHelper.JobData collection itself.
					js.JobDataCollection = JobStatusHelper.JobData;

					ConfigurationLoader configurationLoader = new ConfigurationLoader("Search");
					// Search types are added in a fixed order, address first and then item. If
					// neither flag is set, the ring is left empty.
					Ring<SearchTypeBase> searchTypes = new Ring<SearchTypeBase>();
					
					if (configurationLoader.BoolConfigValue("$$$AllowAddressSearch"))
					{
						searchTypes.Add(new AddressSearchType { Title = form.Translator.Text("ScreenHeaderAddressSearch"), CriteriaLabel = form.Translator.Text("AddressSearchLabel") });
					}

					if (configurationLoader.BoolConfigValue("$$$AllowItemSearch"))
					{
						searchTypes.Add(new ItemSearchType { Title = form.Translator.Text("ScreenHeaderItemSearch"), CriteriaLabel = form.Translator.Text("ItemSearchLabel") });
					}

					js.SearchTypes = searchTypes;
				}
      }
      else
      {
        throw new NullReferenceException(String.Format("{0} is not a JobProcessForm", f.Owner.Name));
      }
    }
    public override Menu.MenuItem PreferredMenuItem()
    {
      return null;
    }

    /// <summary>
    /// Clear acts only when the arguments are SoftKeyExtEventArgs whose Parent implements
    /// IJobSearch. In every other case it does nothing.
    /// </summary>
    private static void ClearHandler(object sender, EventArgs e)
    {
      SoftKeyExtEventArgs args = e as SoftKeyExtEventArgs;
      if (args != null)
      {
        IJobSearch js = args.Parent as IJobSearch;
        if (js != null)
        {
          js.ClearFilter();
        }
      }
    }

    private void SearchSelectSoftKeyHandler(object sender, EventArgs e)
    {
      // The soft key is routed through the key handler as Enter, so both inputs follow one
      // selection path.
      SearchSelectKeyHandler(Keys.Enter, e);
    }

    private void SearchSelectKeyHandler(Keys sender, EventArgs e)
    {
      // NB - DO NOT simplify this function - it is handling 2 input mechnaisms.
      if (sender == Keys.Enter)
      {
        // A selection goes ahead only when the arguments are SoftKeyExtEventArgs with a
        // JobProcessForm parent that implements IJobSearch. Other Enter events are ignored.
        SoftKeyExtEventArgs args = e as SoftKeyExtEventArgs;
        if (args != null)
        {
          JobProcessForm form = args.Parent as JobProcessForm;
          if (form != null)
          {
            IJobSearch ijs = form as IJobSearch;
            if (ijs != null)
            {
              // JobSelected must be set before Navigate, because the next process reads it.
              JobSelected = ijs.SelectedJob;
              form.Navigate(new WorkflowResults(ProcessResults.Ok, WorkResult.SelectionMade));
            }
          }
        }
      }
    }


    public override string Name
    {
      get { return "JobSearchController"; }
    }
  }
}
