/*
 * Loads every Team asset under Resources/ActiveTeams and keeps those whose model name appears in a
 * requested list. GetRequiredTeamModels resets each matched team's data and then returns the
 * models of those teams.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random=System.Random;

public static class TeamsDataStorage
{
      public static TeamModel[] GetRequiredTeamModels(string[] teamNames)
    {
        var teams = LoadAllTeams(teamNames);
        var teamModels = new TeamModel[teams.Length];
        for(int i = 0; i < teams.Length; i++)
        {
            // The reset runs before the model is read, so each returned model is taken after its
            // team's reset.
            teams[i].ResetData();
            teamModels[i] = teams[i].Model;
        }

        return teamModels;
    }

    public static Team[] GetAllTeams()
    {
        return Resources.LoadAll<Team>("ActiveTeams/");
    }    
    
    static Team[] LoadAllTeams(string[] teamNames)
    {
        return GetFilteredTeams(teamNames);
    }

    private static Team[] GetFilteredTeams(string[] requiredTeamNames)
    {
        var requiredTeamsList = new List<Team>();
        var allTeams = GetAllTeams();

        for(int i = 0; i < allTeams.Length; i++)
        {
            // Names must match exactly; requested names with no asset are dropped, a duplicate
            // request adds the team only once, and results follow asset load order.
            if(requiredTeamNames.ToList().Exists(v => v == allTeams[i].Model.Name))
            requiredTeamsList.Add(allTeams[i]);
        }
        
        return requiredTeamsList.ToArray();
    }
    
}
