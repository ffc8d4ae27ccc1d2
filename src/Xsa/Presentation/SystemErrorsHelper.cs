/*
 * Reads the status-line and error-history message arrays from the instrument message service and
 * regroups each into a list that pairs an entry with a repeat count. Each Update method fetches a
 * fresh array and rebuilds its public list through PackStatusMessages. That method sorts entries
 * by numeric Id and folds runs of repeat entries into their error. A list stays null until its
 * Update runs, keeps its old value when the service returns null, and becomes null for an empty
 * array, so callers should call Update first and check for null.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;

namespace Xsa.Presentation {
    /// <summary>
    /// Pairs one message item with the number of times it is shown as repeated. The single-item
    /// constructor means one occurrence, and the parameterless one means zero.
    /// </summary>
    public class ShowErrorsItem {
        private MessageOrStatusItem _item;
        private int _rptCount;

        public ShowErrorsItem() {
            _item = new MessageOrStatusItem();
            _rptCount = 0;
        }
        public ShowErrorsItem(MessageOrStatusItem itm) {
            _item = itm;
            _rptCount = 1;
        }
        public ShowErrorsItem(MessageOrStatusItem itm, int rpt) {
            _item = itm;
            _rptCount = rpt;
        }

        public MessageOrStatusItem Item {
            get { return _item; }
            set { _item = value; }
        }
        public int RptCount {
            get { return _rptCount; }
            set { _rptCount = value; }
        }
    }


    /// <summary>
    /// helper class for applications to get the the messaging service stuff packaged  
    /// so that the Errors are paired with their repeated counts  
    /// </summary>
    public class SystemErrorsHelper {
        /// <summary>
        /// Fetched once at construction from the service provider and shared by both Update
        /// methods.
        /// </summary>
        private IMessageService _messageService;
        /// <summary>
        /// These are public fields, not properties. Each update replaces the list with a new one
        /// rather than changing it in place.
        /// </summary>
        public List<ShowErrorsItem> ErrorStatusItems;
        public List<ShowErrorsItem> ErrorHistoryItems;

        public SystemErrorsHelper() {
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// call this before you access the ErrorStatusItems property to get it updated
        /// </summary>
        public void UpdateErrorStatusItems() {
            object[] result;
            _messageService.GetStatusLineItems(out result);
            if (result != null) {
                ErrorStatusItems = PackStatusMessages(result);
            }
        }
        /// <summary>
        /// call this before you access the ErrorHistoryItems property to get it updated
        /// </summary>
        public void UpdateErrorHistoryItems() {
            object[] result;
            _messageService.GetShowErrorsItems(out result);
            if (result != null) {
                ErrorHistoryItems = PackStatusMessages(result);
            }
        }

        /// <summary>
        /// Packages the messaging service's array in to list of paired (error,repCount)s
        /// </summary>
        /// <param name="array">array of messaging service's 'messages or errors'</param>
        /// <returns></returns>
        private List<ShowErrorsItem> PackStatusMessages(object[] array) {
            // Ids 1 to 999 are errors, and an Id of 1000 plus an error's Id is a repeat of that
            // error. Ids of zero or less are other lines, emitted as they come. A run of matching
            // repeats is emitted as two entries, the error and its latest repeat, both carrying
            // the run length. For example, Ids 5, 1005, 1005, 0 give (5,2), (second 1005,2),
            // (0,1).
            List<ShowErrorsItem> itemsList = new List<ShowErrorsItem>();
            if (array.Length > 0) {
                int repeatedErrorsCount = 0;
                // tmpErr marks that the previous item was an error, tmpRep that a repeat group is
                // open, and repLine that currErr is held but not yet emitted.
                bool tmpErr = false, tmpRep = false, repLine = false;
                // prevErrId is the last error's Id and nextErrId the last repeat's Id; together
                // they match repeats to their error.
                int currErrId = -1, prevErrId = -1, nextErrId = -1;
                MessageOrStatusItem currErr = null, nextErr = null;
                MessageOrStatusItem msgItem;
                for (int i = 0; i <= array.Length - 1; i++) {
                    // Entries that are not a MessageOrStatusItem are skipped and appear nowhere in
                    // the result.
                    msgItem = array.GetValue(i) as MessageOrStatusItem;
                    if (msgItem != null) {
                        try {
                            currErrId = Convert.ToInt32(msgItem.Id);
                        } catch {
                            itemsList.Add(new ShowErrorsItem(msgItem));
                            continue;
                        }
                        if (currErrId > 0) {
                            if (currErrId < 1000) {  // one of its errors 
                                // Two errors in a row: the earlier one is emitted with a count of 1
                                // before the new one takes its place, unless it came again after
                                // its repeats and was just emitted with their group.
                                if (tmpErr) {
                                    if (currErrId != prevErrId) {
                                        if (repeatedErrorsCount > 0) {
                                            itemsList.Add(new ShowErrorsItem(currErr, repeatedErrorsCount));
                                            itemsList.Add(new ShowErrorsItem(nextErr, repeatedErrorsCount));
                                            repeatedErrorsCount = 0;
                                            tmpRep = false;
                                            currErr = null;
                                        }
                                        prevErrId = currErrId;
                                    }
                                    if (currErr != null)
                                        itemsList.Add(new ShowErrorsItem(currErr));
                                    currErr = msgItem;
                                    repLine = true;
                                } else {
                                    if (tmpRep)
                                        if (currErrId + 1000 != nextErrId) {
                                            tmpRep = false;
                                            if (repeatedErrorsCount > 0) {
                                                itemsList.Add(new ShowErrorsItem(currErr, repeatedErrorsCount));
                                                itemsList.Add(new ShowErrorsItem(nextErr, repeatedErrorsCount));
                                                repeatedErrorsCount = 0;
                                            }
                                        }
                                    tmpErr = true;
                                    prevErrId = currErrId;
                                    currErr = msgItem;
                                    repLine = true;
                                }
                            } else { // one of its repeats
                                if (tmpErr || (tmpRep && currErrId == nextErrId)) {
                                    // A repeat counts only when it belongs to the last error seen.
                                    // Each counted repeat replaces nextErr, so the group's second
                                    // entry is always its latest repeat.
                                    if (prevErrId + 1000 == currErrId) {
                                        repeatedErrorsCount++;
                                        if (repeatedErrorsCount > 0)
                                            tmpRep = true;
                                        nextErr = msgItem;
                                        repLine = false;
                                    } else {
                                        // A repeat of a different error first closes any open
                                        // group or held error and is then emitted alone. For
                                        // example, 5, 1009 gives (5,1), (1009,1).
                                        if (repeatedErrorsCount > 0) {
                                            itemsList.Add(new ShowErrorsItem(currErr, repeatedErrorsCount));
                                            itemsList.Add(new ShowErrorsItem(nextErr, repeatedErrorsCount));
                                            repeatedErrorsCount = 0;
                                            tmpRep = false;
                                        } else if (repLine) {
                                            itemsList.Add(new ShowErrorsItem(currErr, 1));
                                            repLine = false;
                                        }
                                        itemsList.Add(new ShowErrorsItem(msgItem));
                                    }
                                    nextErrId = currErrId;
                                } else {
                                    // A repeat that follows neither an error nor its own group,
                                    // such as 1005 right after an Id of 0, flushes whatever is
                                    // pending and stands alone with a count of one.
                                    if (repeatedErrorsCount > 0) {
                                        itemsList.Add(new ShowErrorsItem(currErr, repeatedErrorsCount));
                                        itemsList.Add(new ShowErrorsItem(nextErr, repeatedErrorsCount));
                                        repeatedErrorsCount = 0;
                                    } else if (repLine) {
                                        itemsList.Add(new ShowErrorsItem(currErr, 1));
                                        repLine = false;
                                    }
                                    itemsList.Add(new ShowErrorsItem(msgItem)); // Stand alone repeated errors - repeated once only - item 2
                                    tmpRep = false;
                                }
                                tmpErr = false;
                            }
                        } else { // All other lines 
                            // Another kind of line first closes any open group or held error, so
                            // the output keeps the input order.
                            tmpErr = false;
                            if (repeatedErrorsCount > 0) {
                                itemsList.Add(new ShowErrorsItem(currErr, repeatedErrorsCount));
                                itemsList.Add(new ShowErrorsItem(nextErr, repeatedErrorsCount));
                                repeatedErrorsCount = 0;
                            } else if (repLine) {
                                itemsList.Add(new ShowErrorsItem(currErr, 1));
                                repLine = false;
                            }
                            tmpRep = false;
                            itemsList.Add(new ShowErrorsItem(msgItem));
                        }
                    }
                }

                // After the loop, an error still held or a group still pending must be emitted, or
                // the last entries would be lost; an error that came again after its repeats goes
                // with their group.
                if (repLine && repeatedErrorsCount == 0) { // Leftovers
                    // A held error with no open group gets a count of one. For example, Ids 5, 7
                    // end as (5,1), (7,1), with 7 emitted here.
                    itemsList.Add(new ShowErrorsItem(currErr, 1));
                    repLine = false;
                } else if (tmpRep) {
                    // An open group is emitted with its count as it stands.
                    itemsList.Add(new ShowErrorsItem(currErr, repeatedErrorsCount));
                    itemsList.Add(new ShowErrorsItem(nextErr, repeatedErrorsCount));
                }

                return itemsList;
            }
            // An empty array gives null rather than an empty list, so the calling Update method
            // then sets its list to null.
            return null;
        }

    }
}
