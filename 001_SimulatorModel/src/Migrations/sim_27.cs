namespace SimulatorModel.Migrations
{
  using System;
  using System.CodeDom.Compiler;
  using System.Data.Entity.Migrations;
  using System.Data.Entity.Migrations.Infrastructure;
  using System.Resources;
  
  [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
  public sealed class sim_27 : DbMigration, IMigrationMetadata
  {
    private readonly ResourceManager Resources = new ResourceManager(typeof(sim_27));
    
    string IMigrationMetadata.Id
    {
      get { return "201512021229125_sim_27"; }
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
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_SaltFraction", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, System.Data.Entity.Migrations.Model.ColumnModel>(c 
      => 
      c.Double(nullable: false)) 
      
      , null);
      
      this.DropColumn(
            "dbo.ProjectInitialMuds","_BrineSpGr");    
    
    }
    
    public override void Down()
    {
      this.AddColumn(
            "dbo.ProjectInitialMuds",
      
      "_BrineSpGr", 
      new System.Func<System.Data.Entity.Migrations.Builders.ColumnBuilder, System.Data.Entity.Migrations.Model.ColumnModel>(c => c. 
          Double(nullable: false)) 
      
      , null);
      
      this.DropColumn(
            "dbo.ProjectInitialMuds",
      
      "_SaltFraction");
    }
  }
}
