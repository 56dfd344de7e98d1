/*
 * Declares another card criterion, usable wherever ICardCriterion is accepted, whose constructor
 * takes a DateTime.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class EmployeeTerminationDateCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public EmployeeTerminationDateCriterion(DateTime id)
        {
        }
    }
}
