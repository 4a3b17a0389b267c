/*
 * Schema migration that adds two required integer columns to the EggGraders table and gives
 * existing rows starting values. Up adds both columns and then runs raw SQL over the new data;
 * Down removes the columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250620145230_AddNumTracksAndNumLanesToEggGrader")]
    public partial class AddNumTracksAndNumLanesToEggGrader : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable with a default of 0, so existing rows can take it, and
            // each existing row starts at 0, which the later UPDATE matches on.
            migrationBuilder.AddColumn<int>(
                name: "NumLanes",
                table: "EggGraders",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "NumTracks",
                table: "EggGraders",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Update existing rows: Set NumLanes to 16 and NumTracks to 4
            migrationBuilder.Sql(@"
                UPDATE EggGraders
                SET NumLanes = 16
                WHERE NumLanes = 0
            ");

            // This must run after AddColumn because the column has to exist first; every row still
            // holding 0 gets 4, so no existing row keeps 0.
            migrationBuilder.Sql(@"
                UPDATE EggGraders
                SET NumTracks = 4
                WHERE NumTracks = 0
            ");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards the stored lane and track counts, and reapplying Up
            // sets 16 and 4 rather than the earlier values.
            migrationBuilder.DropColumn(
                name: "NumLanes",
                table: "EggGraders");

            migrationBuilder.DropColumn(
                name: "NumTracks",
                table: "EggGraders");
        }
    }
}
