/*
 * Holds the results of a working-time compliance check as plain data: violations, driving-time
 * totals, rest breaks, efficiency figures, and a report with a nested score. None of the classes
 * computes anything, and every value is set from outside through public setters. Constructors
 * create lists and the score object up front, so a new instance can be filled without null checks.
 */
using System;
using System.Collections.Generic;

namespace Workshop
{
    /// <summary>
    /// Classe para armazenar resultados da análise de violações de jornada
    /// </summary>
    public class ViolationAnalysis
    {
        public List<TimeSpan> TooShortBreaks { get; set; }
        public List<TimeSpan> TooLongWorkSessions { get; set; }
        public TimeSpan TotalOvertime { get; set; }
        public int NightWorkSessions { get; set; }
        public bool Has11HourRestViolation { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can append durations directly, though the setters
        /// still allow a whole list to be replaced.
        /// </summary>
        public ViolationAnalysis()
        {
            TooShortBreaks = new List<TimeSpan>();
            TooLongWorkSessions = new List<TimeSpan>();
        }
    }

    /// <summary>
    /// Classe para armazenar resultados de análise de ciclos de condução
    /// </summary>
    public class DrivingCycleAnalysis
    {
        public TimeSpan DailyDrivingTime { get; set; }
        public bool IsDailyLimitExceeded { get; set; }
        public TimeSpan WeeklyDrivingTime { get; set; }
        public bool IsWeeklyLimitExceeded { get; set; }
        public TimeSpan BiWeeklyDrivingTime { get; set; }
        public bool IsBiWeeklyLimitExceeded { get; set; }
        public TimeSpan MaxContinuousDriving { get; set; }
        /// <summary>
        /// Each flag is stored apart from its matching duration, and nothing here keeps the pair
        /// consistent.
        /// </summary>
        public bool Is4_5HourLimitExceeded { get; set; }
    }

    /// <summary>
    /// Classe para análise de pausas e descansos
    /// </summary>
    public class RestBreakAnalysis
    {
        public List<TimeSpan> ShortBreaks { get; set; }
        public TimeSpan TotalShortBreakTime { get; set; }
        public List<TimeSpan> LongBreaks { get; set; }
        public TimeSpan TotalLongBreakTime { get; set; }
        public TimeSpan DailyRest { get; set; }
        public bool HasReducedDailyRest { get; set; }
        public bool HasSplitRest { get; set; }
        public TimeSpan WeeklyRest { get; set; }
        public bool HasReducedWeeklyRest { get; set; }

        /// <summary>
        /// The totals begin at TimeSpan.Zero and are not summed from the lists.
        /// </summary>
        public RestBreakAnalysis()
        {
            ShortBreaks = new List<TimeSpan>();
            LongBreaks = new List<TimeSpan>();
        }
    }

    /// <summary>
    /// Classe para análise de eficiência operacional
    /// </summary>
    public class EfficiencyAnalysis
    {
        public double UtilizationRate { get; set; }
        public double DrivingEfficiency { get; set; }
        public TimeSpan AverageWorkSession { get; set; }
        public TimeSpan AverageBreak { get; set; }
        public int SessionCount { get; set; }
    }

    /// <summary>
    /// Classe para relatório de conformidade
    /// </summary>
    public class ComplianceReport
    {
        public List<string> Warnings { get; set; }
        public List<string> Violations { get; set; }
        public List<string> Recommendations { get; set; }
        public ComplianceScore Score { get; set; }
        /// <summary>
        /// Defaults to false and is not derived from Violations, so it must be set explicitly.
        /// </summary>
        public bool IsCompliant { get; set; }

        public ComplianceReport()
        {
            Warnings = new List<string>();
            Violations = new List<string>();
            Recommendations = new List<string>();
            // Creates the score so members like Score.OverallScore are usable at once, and all
            // four scores start at 0.
            Score = new ComplianceScore();
        }

        /// <summary>
        /// Code outside this class refers to it as ComplianceReport.ComplianceScore.
        /// </summary>
        public class ComplianceScore
        {
            public int DailyDrivingScore { get; set; }
            public int RestBreaksScore { get; set; }
            public int WeeklyRestScore { get; set; }
            public int OverallScore { get; set; }
        }
    }
}
