Selenium.prototype.doStepOne = function() {};
