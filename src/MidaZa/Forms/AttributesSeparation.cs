/*
 * Shows attribute separation rules in a read-only grid and lets the user add, edit or remove them.
 * The constructor clones the incoming rules with each rule's Clone, and every handler works on
 * that copy. After each change the list is wrapped again in RuleView objects and rebound to the
 * grid. Row selection decides whether Edit and Remove are enabled.
 */
using BrariDor;
using BrariDor.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MidaZa.Forms
{
  /// <summary>
  /// Form for configuring attribut's separation rules
  /// </summary>
  public partial class AttributesSeparation : Form
  {
    private MeltevanManager _manager;
    /// <summary>
    /// Working copy built by CloneRules; Rules returns this list, so a caller reads the edited
    /// rules from here rather than from the list it passed in.
    /// </summary>
    private List<AttributeSeparationRule> _attributeSeparationRules;

    /// <summary>
    /// Collection of separation rules
    /// </summary>
    public List<AttributeSeparationRule> Rules
    {
      get { return _attributeSeparationRules; }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="attribute_rules">Separation criterias collection</param>
    public AttributesSeparation(MeltevanManager manager, List<AttributeSeparationRule> attribute_rules)
    {
      InitializeComponent();

      _manager = manager;

      // copy source rules
      _attributeSeparationRules = CloneRules(attribute_rules == null ? new List<AttributeSeparationRule>() : attribute_rules);

      // Any null argument has already become an empty list, so the grid starts empty instead of
      // failing.
      UpdateRulesTable();
    }

    /// <summary>
    /// Builds a new list of Clone results, so adding or removing rules here does not change the
    /// source list's membership.
    /// </summary>
    private List<AttributeSeparationRule> CloneRules(List<AttributeSeparationRule> attribute_rules)
    {
      List<AttributeSeparationRule> result = new List<AttributeSeparationRule>();
      foreach (var attribute_rule in attribute_rules)
      {
        result.Add((AttributeSeparationRule)attribute_rule.Clone());
      }

      return result;
    }

    #region Helpers
    /// <summary>
    /// Exposes one rule as display strings. The property names must match the columns'
    /// DataPropertyName values for the bound columns to show them.
    /// </summary>
    private class RuleView
    {
      private AttributeSeparationRule _rule;

      public RuleView(AttributeSeparationRule rule)
      {
        _rule = rule;
      }

      public AttributeSeparationRule Rule
      {
        get { return _rule; }
      }

      public string AttribName
      {
        // Joins all attribute names with semicolons, for example two attributes A and B give
        // "A;B".
        get { return string.Join(";", _rule.Attributes.Select(x => x.Name)); }
      }

      public string AttribSeparationPeriod
      {
        get { return _rule.RelativeTime.ToString(); }
      }

      public string SeparationBlockType
      {
        get
        {
          // Blocks is read as a bit mask: each flag whose bits are all set adds its name followed
          // by ';'. For example, NEWS | MUSIC gives the NEWS name, ';', the MUSIC name, ';', and
          // zero gives an empty string.
          string blocks = "";
          if ((_rule.Blocks & (int)BlockMediaType.COMMERCIALS) == (int)BlockMediaType.COMMERCIALS)
          {
            blocks += string.Format("{0};", NamesUtil.GetBlockName(BlockMediaType.COMMERCIALS));
          }
          if ((_rule.Blocks & (int)BlockMediaType.NEWS) == (int)BlockMediaType.NEWS)
          {
            blocks += string.Format("{0};", NamesUtil.GetBlockName(BlockMediaType.NEWS));
          }
          if ((_rule.Blocks & (int)BlockMediaType.PROGRAM) == (int)BlockMediaType.PROGRAM)
          {
            blocks += string.Format("{0};", NamesUtil.GetBlockName(BlockMediaType.PROGRAM));
          }
          if ((_rule.Blocks & (int)BlockMediaType.MUSIC) == (int)BlockMediaType.MUSIC)
          {
            blocks += string.Format("{0};", NamesUtil.GetBlockName(BlockMediaType.MUSIC));
          }
          if ((_rule.Blocks & (int)BlockMediaType.BLOCK) == (int)BlockMediaType.BLOCK)
          {
            blocks += string.Format("{0};", NamesUtil.GetBlockName(BlockMediaType.BLOCK));
          }

          return blocks;
        }
      }

      public string SeparationEnabled
      {
        get { return _rule.IsActive.ToString(); }
      }
    }
    #endregion // Helpers

    private void UpdateRulesTable()
    {
      List<RuleView> data = new List<RuleView>();

      foreach (var rule in _attributeSeparationRules)
      {
        data.Add(new RuleView(rule));
      }

      // update data source of the grid control
      RulesDataGridView.AutoGenerateColumns = false;
      // Binding a fresh list rebuilds every row. Only the designer's columns appear because
      // auto-generation is off.
      RulesDataGridView.DataSource = data;

      // Rebinding can change the selection, so the button states are computed again here.
      UpdateSelection();
    }

    private AttributeSeparationRule GetSelectedRule()
    {
      if (RulesDataGridView.SelectedRows.Count == 0)
      {
        return null;
      }

      // MultiSelect is off, so the first selected row is the only one. Its bound item is a
      // RuleView created in UpdateRulesTable.
      RuleView rule_view = RulesDataGridView.SelectedRows[0].DataBoundItem as RuleView;
      if (rule_view == null) return null;

      return rule_view.Rule;
    }

    private void AddRuleButton_Click(object sender, EventArgs e)
    {
      AttributeSeparationRule rule = new AttributeSeparationRule();

      using (EditAttributeSeparation rule_edit = new EditAttributeSeparation(_manager, rule))
      {
        // Only Cancel discards the new rule; any other result adds it to the list.
        if (DialogResult.Cancel == rule_edit.ShowDialog())
        {
          return;
        }
      }

      _attributeSeparationRules.Add(rule);
      UpdateRulesTable();
    }

    private void EditRuleButton_Click(object sender, EventArgs e)
    {
      AttributeSeparationRule rule = GetSelectedRule();
      if (rule == null) return;

      // The dialog gets the list's own rule object, not a copy. After any result other than
      // Cancel, the grid is rebuilt to show the rule's current values.
      using (EditAttributeSeparation rule_edit = new EditAttributeSeparation(_manager, rule))
      {
        if (DialogResult.Cancel == rule_edit.ShowDialog())
        {
          return;
        }
      }

      UpdateRulesTable();
    }

    private void RemoveRuleButton_Click(object sender, EventArgs e)
    {
      AttributeSeparationRule rule = GetSelectedRule();
      if (rule == null) return;

      // Removes the rule taken from the selected row, then rebinds the grid so the row disappears.
      _attributeSeparationRules.Remove(rule);
      UpdateRulesTable();
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
      UpdateSelection();
    }

    private void UpdateSelection()
    {
      bool selected = RulesDataGridView.SelectedRows.Count != 0;

      EditRuleButton.Enabled = selected;
      RemoveRuleButton.Enabled = selected;
    }
  }
}
