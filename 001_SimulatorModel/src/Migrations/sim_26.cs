namespace SimulatorModel.Migrations
{
  using System;
  using System.CodeDom.Compiler;
  using System.Data.Entity.Migrations;
  using System.Data.Entity.Migrations.Infrastructure;
  using System.Resources;
  
  [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
  public sealed class sim_26 : DbMigration, IMigrationMetadata
  {
    private readonly ResourceManager Resources = new ResourceManager(typeof(sim_26));
    
    string IMigrationMetadata.Id
    {
      get { return "201511191348322_sim_26"; }
    }
    
    string IMigrationMetadata.Source
    {
      get { return null; }
    }
    
    string IMigrationMetadata.Target
    {
      get { return Resources.GetString("Target"); }
    }
    
    public override void Up()
    {
      this.CreateTable(
         "dbo.FluidExpansionFactors", 
      c => new
        {
          Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(),
                        _SpecificGravity = c.Double(nullable: false),
                        _Expansion_4000psi_300F = c.Double(nullable: false),
                        _Expansion_7000psi_300F = c.Double(nullable: false),
                        _Expansion_4000psi_80C = c.Double(nullable: false),
                        _Expansion_7000psi_80C = c.Double(nullable: false),
                        _Expansion_4000psi_15C = c.Double(nullable: false),
                        _Expansion_7000psi_15C = c.Double(nullable: false),
                        _Expansion_4000psi_100C = c.Double(nullable: false),
                        _Expansion_7000psi_100C = c.Double(nullable: false),
                        _ReferenceTemperature = c.Double(nullable: false),
                    })
        .PrimaryKey(t => t.Id, null, true, null)
                .ForeignKey("dbo.Fluids", t => t.OwnerId, false, null, null)
                    .Index(
      
      t => 
          new 
          {
            t._SpecificGravity, 
            t.OwnerId
          }
      
      , "IX_FEF_SpGr", true, false, null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_RheologyTemperature", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c => c.Double(nullable: false)) 
      
      , null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "BaseOilId", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c => c.Long()) 
      
      , null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "BrineId", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c => c.Long()) 
      
      , null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_OilContent", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c 
      => 
      c.Double(nullable: false)) 
      
      , null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_OilSpGr", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c => c.Double(nullable: false)) 
      
      , null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_BrineContent", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c => c.Double(nullable: false)) 
      
      , null);
      
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_BrineSpGr", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, 
      System.Data.Entity.Migrations.Model.ColumnModel>(c => c.Double(nullable: false)) 
      
      , null);
      
      this.CreateIndex("dbo.ProjectInitialMuds", "BaseOilId");
      this.CreateIndex("dbo.ProjectInitialMuds", "BrineId");
      this.AddForeignKey(
            "dbo.ProjectInitialMuds",        
      "BaseOilId",        
      "dbo.Fluids",        
      "Id");      
      this.AddForeignKey(
            "dbo.ProjectInitialMuds",
      "BrineId",
      "dbo.Fluids",        
      "Id");    
    
      }
    
      public override void Down()
    
      {
    
      this.DropForeignKey("dbo.ProjectInitialMuds", "BrineId", "dbo.Fluids");    
      this.DropForeignKey("dbo.ProjectInitialMuds", "BaseOilId", "dbo.Fluids");    
      this.DropForeignKey("dbo.FluidExpansionFactors", 
      "OwnerId", 
      "dbo.Fluids");
      this.DropIndex("dbo.ProjectInitialMuds", new[] {"BrineId"});
      this.DropIndex("dbo.ProjectInitialMuds", new[] {"BaseOilId"});
      this.DropIndex("dbo.FluidExpansionFactors", "IX_FEF_SpGr");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "_BrineSpGr");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "_BrineContent");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "_OilSpGr");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "_OilContent");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "BrineId");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "BaseOilId");
      this.DropColumn("dbo.ProjectInitialMuds", 
      "_RheologyTemperature");
      this.DropTable(
      "dbo.FluidExpansionFactors");
    }
  }
}
