/*
 * Removes spots from each meltevan attribute value for one block. A spot is dropped when its media
 * item has an active date limit that the schedule date falls outside, or when the item's
 * weekday-and-hour restriction entry for that block is true.
 */
using System;
using System.Collections.Generic;
using BrariDor.Objects;

namespace MidaZa.Objects
{
    /*!
     * @brief Класс MagRule
     * Реализует функции проверки ротационных правил в спотах
     */
    public class MagRule
    {
        public void CheckItemsWithRotationRules(DateTime schedule_date, TimeSpan block_time , List<AttributeValue> meltevan_elements)
        {
            foreach (AttributeValue value in meltevan_elements)             
                value.Spots.RemoveAll(x => CanDeleteByRotationRulePredicate(schedule_date, block_time, x));
        }

        private bool CanDeleteByRotationRulePredicate(DateTime schedule_date, TimeSpan block_time, SpotElem elem)
        {
            // The date is relabeled as UTC without shifting its clock value, so ToFileTime applies
            // no local-time conversion.
            schedule_date = DateTime.SpecifyKind(schedule_date, DateTimeKind.Utc);
            long file_time = schedule_date.ToFileTime();
            if (elem.MediaItem.RotationLimit.IsDateLimitActive && !elem.MediaItem.IsInRotation(file_time))
                return true;

            // Определяем день недели
            int day_week = (int)schedule_date.DayOfWeek - 1;
            // Monday becomes 0 and Sunday wraps from -1 to 6.
            if (day_week < 0)
                day_week = 6;

            // Only the hour part (0–23) of block_time is used; a true entry deletes the spot.
            return elem.MediaItem.DayTimeRestriction[day_week][block_time.Hours];
        }
    }
}
