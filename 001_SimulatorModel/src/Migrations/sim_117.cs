namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_117 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_117));

        public override void Up()
        {
            this.CreateTable(
                "dbo.SteelGrades",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        Density = c.Double(nullable: false),
                        ThermalConductivity = c.Double(nullable: false),
                        SpecificHeatCapacity = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_SteelGrade_Name");
            
            this.AddColumn("dbo.Pipes", "_SteelGradeId", c => c.Long());
            this.CreateIndex("dbo.Pipes", "_SteelGradeId");
            this.AddForeignKey("dbo.Pipes", "_SteelGradeId", "dbo.SteelGrades", "Id");
        }
        
        public override void Down()
        {
            this.DropForeignKey("dbo.Pipes", "_SteelGradeId", "dbo.SteelGrades");
            this.DropIndex("dbo.SteelGrades", "IX_SteelGrade_Name");
            this.DropIndex("dbo.Pipes", new[] { "_SteelGradeId" });
            this.DropColumn("dbo.Pipes", "_SteelGradeId");
            this.DropTable("dbo.SteelGrades");
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804140809057_sim_117"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return this.Resources.GetString("Target"); }
        }
    }
}
