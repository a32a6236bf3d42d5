using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
	/// <summary>
	/// The filter and search bar of a data view. InitializeFilterAndSearch asks the host for the
	/// query, the filter reference and the task session, then shows the filter selector, which runs
	/// the query with the chosen filter; the search box runs it again keeping the rows that hold
	/// the text in a searchable column.
	/// </summary>
	public class FilterAndSearchControl : UserControl
	{
		private readonly FlowLayoutPanel _panel = new FlowLayoutPanel();
		private readonly TextBox _searchText = new TextBox();
		private readonly Button _search = new Button();
		private readonly ToolTip _toolTip = new ToolTip();
		private FilterSelector _filterSelector;
		private JallaNor.QueryBuilder.QueryBuilder _queryBuilder;

		public FilterAndSearchControl()
		{
			_panel.Dock = DockStyle.Fill;
			_panel.WrapContents = false;
			_searchText.Width = 150;
			_search.Text = "Search";
			_search.AutoSize = true;
			_search.Click += delegate { Search(); };
			_searchText.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) Search(); };
			_toolTip.SetToolTip(_searchText, Strings.Tooltip_SearchDefault);
			_toolTip.SetToolTip(_search, Strings.Tooltip_SearchPerform);
			_panel.Controls.Add(_searchText);
			_panel.Controls.Add(_search);
			Controls.Add(_panel);
			ShowFilter = true;
			ShowSearch = true;
		}

		/// <summary>Asks for the query, the filter reference and the task session.</summary>
		public event EventHandler<InitializeFilterEventArgs> InitializationInformationRequested;

		/// <summary>Asks for what the filter controls' initialization agent needs.</summary>
		public event EventHandler<ControlInitializationAgentInformationEventArgs> CIAInformationRequested;

		public bool ShowFilter { get; set; }

		public bool ShowSearch
		{
			get { return _searchText.Visible; }
			set { _searchText.Visible = _search.Visible = value; }
		}

		public FilterSelector FilterSelector
		{
			get { return _filterSelector; }
		}

		/// <summary>Sets the filter selector up on the host's query and runs it.</summary>
		public void InitializeFilterAndSearch(string connectionType)
		{
			InitializeFilterEventArgs information = new InitializeFilterEventArgs();
			if (InitializationInformationRequested != null)
				InitializationInformationRequested(this, information);
			ControlInitializationAgentInformationEventArgs agentInformation = new ControlInitializationAgentInformationEventArgs();
			if (CIAInformationRequested != null)
				CIAInformationRequested(this, agentInformation);
			_queryBuilder = information.QBReference;

			if (!ShowFilter || string.IsNullOrEmpty(information.FilterReferenceName))
			{
				if (_queryBuilder != null)
					_queryBuilder.ExecuteQuery();
				return;
			}
			if (_filterSelector == null)
			{
				_filterSelector = new FilterSelector();
				_filterSelector.ConnectionType = connectionType;
				_filterSelector.MetaDataLoader = agentInformation.MetaDataLoader;
				_filterSelector.StringFormatter = agentInformation.StringFormatter;
				_filterSelector.FilterReferenceName = information.FilterReferenceName;
				_panel.Controls.Add(_filterSelector);
				_filterSelector.SendToBack();
				_panel.Controls.SetChildIndex(_filterSelector, 0);
			}
			_filterSelector.QueryBuilder = _queryBuilder;
			_filterSelector.TaskSession = information.TaskSession ?? agentInformation.TaskSession;
			_filterSelector.Initialize();
		}

		/// <summary>Asks the host again for the filter controls' metadata loader and formatter.</summary>
		public void SetCIAInformation()
		{
			ControlInitializationAgentInformationEventArgs agentInformation = new ControlInitializationAgentInformationEventArgs();
			if (CIAInformationRequested != null)
				CIAInformationRequested(this, agentInformation);
			if (_filterSelector != null)
			{
				_filterSelector.MetaDataLoader = agentInformation.MetaDataLoader;
				_filterSelector.StringFormatter = agentInformation.StringFormatter;
			}
		}

		private void Search()
		{
			if (_queryBuilder == null)
				return;
			_queryBuilder.SearchText = _searchText.Text;
			_queryBuilder.ExecuteQuery();
		}
	}
}
