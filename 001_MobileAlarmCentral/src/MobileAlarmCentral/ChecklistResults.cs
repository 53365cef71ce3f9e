/*
 * Describes one recorded checklist result, with its score, colour, comment, author and chosen
 * options. It also gives a display form of the score and a helper that copies the result with some
 * values changed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MobileAlarmCentral
{
    public class CreatedByEmployee
    {
        public string shortName { get; set; }
    }
    
    public class ChecklistResults
    {
        /// <summary>
        /// Every parameter is marked Optional, so callers may omit any of them; an omitted
        /// parameter gets null, or the default DateTime for createdDate.
        /// </summary>
        public ChecklistResults(
            [Optional] string id, 
            [Optional] DateTime createdDate, 
            [Optional] string scoreType, 
            [Optional] string score,
            [Optional] string color,
            [Optional] string comment,
            [Optional] CreatedByEmployee createdByEmployee,
            [Optional] List<ResultOption> selectedOptions
            )
        {
            this.id = id;
            this.createdDate = createdDate;
            this.scoreType = scoreType;
            this.score = score;
            this.color = color;
            this.comment = comment;
            this.createdByEmployee = createdByEmployee;
            this.selectedOptions = selectedOptions;
        }
        
        public string id { get; set; }  
        public DateTime createdDate { get; set; }  
        public string scoreType { get; set; }  
        public string score { get; set; }  
        public string color { get; set; }  
        public string comment { get; set; }
        public CreatedByEmployee createdByEmployee { get; set; }
        public List<ResultOption> selectedOptions { get; set; }
        public string scoreToDisplay 
        {
            get
            {
                // Only a Scale result turns a missing score into an empty string. For example,
                // scoreType Scale with score null gives "", while any other type returns score as
                // it is, null included.
                return scoreType?.Equals("Scale") ?? false
                    ? string.IsNullOrEmpty(score ?? "") ? "" : score
                    : score;
            }
        }

        /// <summary>
        /// Arguments left null keep this object's value, so Copy cannot clear a field to null.
        /// createdDate has no such fallback: it is always taken from the argument, and gets
        /// DateTime's default when omitted.
        /// </summary>
        public ChecklistResults Copy(
            [Optional] string id, 
            [Optional] DateTime createdDate, 
            [Optional] string scoreType, 
            [Optional] string score,
            [Optional] string color,
            [Optional] string comment,
            [Optional] CreatedByEmployee createdByEmployee,
            [Optional] List<ResultOption> selectedOptions)
        {
            return new ChecklistResults(
                id ?? this.id, 
                createdDate, 
                scoreType ?? this.scoreType, 
                score ?? this.score,
                color ?? this.color,
                comment ?? this.comment,
                createdByEmployee ?? this.createdByEmployee,
                selectedOptions ?? this.selectedOptions
                );
        }
    }
}
