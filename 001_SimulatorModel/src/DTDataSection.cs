/*
 * Serves as the base for data sections attached to a pipe; each section is owned through
 * EFOwnership and kept in the pipe's Specification list. GetDataSections finds the concrete,
 * mapped section classes in this assembly once, then filters them by applicability to the given
 * pipe and, if asked, by whether the pipe already holds one. Name comes from the class's display
 * name, and Description, which ToString also uses, is empty unless overridden.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.Collections.Generic;
using System.Linq;
using SimulatorModel.Properties;


namespace SimulatorModel
{
  public class DTDataSection : CustomEFObject
  {
    public DTDataSection()
    {
      _Owner = new EFOwnership<Pipe, DTDataSection>(this, ownerProperty, t=> t.Specification);
    }

    #region Propeties
    [Browsable(false)]
    [NotMapped]
    public EFOwnership<Pipe, DTDataSection> _Owner { get; private set; }

    [Browsable(false)]
    public Nullable<long> OwnerId
    {
      get
      {
        return _Owner.OwnerId;
      }
      set
      {
        _Owner.OwnerId = value;
      }
    }

    public Pipe Owner
    {
      get
      {
        return _Owner.Owner;
      }
      set
      {
        _Owner.Owner = value;
      }
    }
    #endregion

    [NotMapped]
    [DisplayNameRes(typeof(Resources), "Name")]
    public virtual String Name
    {
      get
      {
        return GetType().GetDisplayName();
      }
    }

    [NotMapped]
    [DisplayNameRes(typeof(Resources), "Description")]
    public virtual String Description
    {
      get
      {
        return String.Empty;
      }
    }

    private static System.Linq.Expressions.Expression<Func<DTDataSection, Pipe>> ownerProperty = t => t.Owner;

    static List<Type> knownSections;
    /// <summary>
    /// The type list is built on the first call and reused after that. The result is a lazy query,
    /// so the Specification check runs when it is enumerated; with OnlyAllowToAdd, any type the
    /// pipe already holds, matched by exact type, is dropped.
    /// </summary>
    public static IEnumerable<Type> GetDataSections(Pipe aDrillingTool, bool OnlyAllowToAdd = false)
    {
      if (knownSections == null)
      {
        knownSections = new List<Type>();
        foreach (Type type in typeof(DTDataSection).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(DTDataSection))))
          if (!type.IsAbstract)
            if (!type.GetCustomAttributes(typeof(NotMappedAttribute), false).Any())
              knownSections.Add(type);
      }

      return knownSections.Where(
        t => ((!OnlyAllowToAdd) || (!aDrillingTool.Specification.Any(e => e.GetType().Equals(t)))) &&
        ApplicabilityAttribute.IsApplicable(t, aDrillingTool));
    }

    public override string ToString()
    {
      return Description;
    }
  }
}
