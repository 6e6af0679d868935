/*
 * Links each pipe to a required pipe type and an optional manufacturer company, neither cascading,
 * so deleting a type or company never removes pipes.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
	public class Pipe : EntityTypeConfiguration<SimulatorModel.Pipe>
	{
		public Pipe()
		{
		    HasRequired<SimulatorModel.PipeType>(e=>e._PipeType).WithMany().HasForeignKey<long?>(e=>e._PipeTypeId).WillCascadeOnDelete(false);
			HasOptional<SimulatorModel.Company>(e => e._Manufacturer).WithMany().HasForeignKey<long?>(e => e._ManufacturerId).WillCascadeOnDelete(false);
		    HasOptional<SimulatorModel.Company>(e=>e._Manufacturer).WithMany().HasForeignKey<long?>(e => e._ManufacturerId).WillCascadeOnDelete(false);
		}
	}
}
